/*
 * Builds a left/right mirror table for a skeleton by walking the bone hierarchy depth-first from
 * the root and pairing each bone with a mirror found by name. It stores pairs of indices into the
 * given bone array. A bone is matched against the children of its parent's mirror once the parent
 * is paired, and against its own siblings otherwise. Bones with no match pair with themselves.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

/// <summary>
/// Indices are positions in the bone array passed to GenerateBoneTable; -1 means the bone was not
/// in that array.
/// </summary>
public struct BonePair
{
	public int LeftBoneIndex;
	public int RightBoneIndex;

	public BonePair(int leftBoneIndex, int rightBoneIndex)
	{
		LeftBoneIndex = leftBoneIndex;
		RightBoneIndex = rightBoneIndex;
	}
}

public static class BoneTableGenerator
{
	/// <summary>
	/// Entries pair by index, so "Left" swaps with "Right" and "L" with "R", and the longer word is
	/// tried first.
	/// </summary>
	private static string[] PatternsA = new string[] { "Left", "L" };
	private static string[] PatternsB = new string[] { "Right", "R" };

	public static BonePair[] GenerateBoneTable(Transform[] bindingPoseBones, Transform bindingPoseBoneRoot, FlipAxis mirrorAxis)
	{
		List<BonePair> bonePairs = new List<BonePair>();
			
		// Holds both directions of every match, so a bone already claimed as an earlier bone's
		// mirror is skipped when popped and cannot be claimed twice.
		Dictionary<Transform, Transform> flippedBone = new Dictionary<Transform, Transform>(); 
		
		Stack<Transform> stack = new Stack<Transform>();
		stack.Push(bindingPoseBoneRoot);
		
		while (stack.Count != 0)
		{
			Transform boneA = stack.Pop();
			Transform parentA = boneA.parent;
			
			// If we've already done this bone, the skip it!
			if (flippedBone.ContainsKey(boneA))
			{
				continue;
			}
			
			if (parentA != null)
			{
				// Match up bone pairs that are named with variations like "xxxx_LEFT__xxx" and "xxxx_RIGHT_xxx"
				
				bool foundMatch = false;
								
				// check to see if we've already found the parent's pair
				if (flippedBone.ContainsKey(parentA))
				{
					// Once a parent is paired, the mirror is sought among the children of the
					// parent's mirror, which keeps each chain matched to the chain on the other
					// side.
					Transform parentFlippedBone = flippedBone[parentA];

					Transform[] childBones = new Transform[parentFlippedBone.childCount];
					
					// Find the best possible child bone match
					for (int c = 0; c < parentFlippedBone.childCount; c++)
					{
						childBones[c] = parentFlippedBone.GetChild(c);
					}

					Transform bestChildBone = FindBestNameMatchBone(boneA, childBones, 2);
					if (bestChildBone != null && !flippedBone.ContainsKey(bestChildBone))
					{
						flippedBone.Add(boneA, bestChildBone);
						flippedBone.Add(bestChildBone, boneA);

						// IndexOf returns -1 for a bone not present in bindingPoseBones, and that
						// -1 is stored as is.
						int indexBoneA = System.Array.IndexOf(bindingPoseBones, boneA);
						int indexChildBone = System.Array.IndexOf(bindingPoseBones, bestChildBone);
						
						bonePairs.Add(new BonePair(indexBoneA, indexChildBone));
						foundMatch = true;
					}
				}
				else
				{
					Transform[] siblingBones = new Transform[parentA.childCount];

					for (int c = 0; c < parentA.childCount; c++)
					{
						siblingBones[c] = parentA.GetChild(c);
					}
					
					Transform bestSiblingBone = FindBestNameMatchBone(boneA, siblingBones, 2);
					if (bestSiblingBone != null && !flippedBone.ContainsKey(bestSiblingBone))
					{
						flippedBone.Add(boneA, bestSiblingBone);
						flippedBone.Add(bestSiblingBone, boneA);

						int indexBoneA = System.Array.IndexOf(bindingPoseBones, boneA);
						int indexChildBone = System.Array.IndexOf(bindingPoseBones, bestSiblingBone);
						
						bonePairs.Add(new BonePair(indexBoneA, indexChildBone));
						foundMatch = true;
					}
				}
				
				// No match found, so the bone is paired with itself
				if (!foundMatch)
				{
					// Reached for unmatched bones and for bones whose best candidate was already
					// claimed, which are stored as (i, i).
					int indexBoneA = System.Array.IndexOf(bindingPoseBones, boneA);
					bonePairs.Add(new BonePair(indexBoneA, indexBoneA));
				}
			}
			else
			{
				// Not in here? Add anyway!
				int indexBoneA = System.Array.IndexOf(bindingPoseBones, boneA);
				bonePairs.Add(new BonePair(indexBoneA, indexBoneA));
			}
			
			// Add in all the children
			for (int c = 0; c < boneA.childCount; c++)
			{
				// Children are pushed in order and popped in reverse, so the last child is visited
				// first; this order decides which bone of a pair runs the search.
				Transform child = boneA.GetChild(c);
				stack.Push(child);
			}
		}
				
		return bonePairs.ToArray();
	}
		
	private static Transform FindNearestBone(Transform bone, Vector3 boneLocation, Transform[] boneArray, Vector3[] boneArrayLocations, float maxDistance)
	{
		float bestMagnitude = float.MaxValue;
		int besti = -1;

		for (int i = 0; i < boneArray.Length; i++) {
			if (bone == boneArray[i]) {
				// Don't match up with yourself!
				continue;
			}
			
			float m = (boneLocation - boneArrayLocations[i]).magnitude;
			
			// There has to be a tolerance.
			if ((m < maxDistance) && (m < bestMagnitude)) {
				bestMagnitude = m;
				besti = i;
			}
		}

		if (besti != -1) {
			return boneArray[besti];
		}

		return null;
	}
	
	private static Transform FindBestNameMatchBone(Transform bone, Transform[] boneArray, int maxDifference)
	{
		// We want to specifically match IK foot
		string desiredBoneName = string.Empty;
		// These exact, case-sensitive names are checked before any fuzzy matching and win even
		// over a one-character match.
		if (bone.name == "SkaterIkFootRight") {
			desiredBoneName = "SkaterIKFootLeft";
		}
		
		if (bone.name == "SkaterIKFootLeft") {
			desiredBoneName = "SkaterIkFootRight";
		}
		
		if (desiredBoneName != string.Empty) {
			// First look for a bone with the desired IK bone name
			for (int i = 0; i < boneArray.Length; i++) {
				if (boneArray[i].name == desiredBoneName) {
					GeneratedPlugin.DebugLog("FOUND IK BONE");
					return boneArray[i];
				}
			}
		}
		
		// Match up bone pairs that are named with variations like "xxxx_4__xxx" and "xxxx_7_xxx"

		// first try to match on small differences in names
		int bestj = -1;
		int bestMatch = int.MaxValue;
		for (int j = 0; j < boneArray.Length; j++)
		{
			if (bone == boneArray[j])
			{
				// Don't match up with yourself!
				continue;
			}
			
			// With maxDifference 2, only names differing by zero or one character pass: "Finger1"
			// vs "Finger2" scores 1 and matches, as does "Arm_L" vs "Arm_R". The lowest score
			// wins, and the first such bone wins ties.
			int diffCount = GetNumDifferentCharacters(bone.name, boneArray[j].name);
			
			if ((diffCount < bestMatch) && (diffCount < maxDifference))
			{
				bestMatch = diffCount;
				bestj = j;
			}
		}
		
		if (bestj != -1)
		{
			return boneArray[bestj];
		}
		
		// Second, look for intentional differences (e.g. "LEFT vs RIGHT", "L vs R")
		for (int j = 0; j < boneArray.Length; j++)
		{
			if (bone == boneArray[j])
			{
				// Don't match up with yourself!
				continue;
			}
			
			// Reached only when no near-identical name exists, for example "LeftHand" against
			// "RightHand", which differ by far more than one character.
			if (MatchDifferentPattern(bone.name, boneArray[j].name, PatternsA, PatternsB))
			{
				return boneArray[j];
			}
		}
		
		return null;
	}

	private static bool MatchDifferentPattern(string A, string B, string[] patternsA, string[] patternsB)
	{
		for (int i = 0; i < patternsA.Length; i++)
		{
			// Only the first occurrence of each pattern in A is tried. For "Bip_Left_Hand" and
			// "Bip_Right_Hand", indexA is 4, both prefixes are "Bip_", and the suffixes from 8 and
			// from 9 are both "_Hand".
			int indexA = A.IndexOf(patternsA[i], StringComparison.InvariantCultureIgnoreCase);
			if (indexA != -1)
			{
				int indexB = -1;
				
				if (indexA < B.Length)
				{
					indexB = B.IndexOf(patternsB[i], indexA, StringComparison.InvariantCultureIgnoreCase);
				}
				
				if (indexB != -1)
				{
					string restOfA = A.Substring(0, indexA);
					// B's prefix is cut at A's index rather than where the pattern was found in B,
					// so in effect the pattern must sit at the same position in both names.
					string restOfB = B.Substring(0, indexA);
					
					if (string.Compare(restOfA, restOfB, StringComparison.InvariantCultureIgnoreCase) == 0)
					{
						int remainderIndexA = indexA + patternsA[i].Length;
						int remainderIndexB = indexA + patternsB[i].Length;
						
						string rest2A = A.Substring(remainderIndexA, A.Length - remainderIndexA);
						string rest2B = B.Substring(remainderIndexB, B.Length - remainderIndexB);
						
						if (string.Compare(rest2A, rest2B, StringComparison.InvariantCultureIgnoreCase) == 0)
						{
							return true;
						}
					}
				}				
			}
		}
		
		// Flip the order now
		for (int i = 0; i < patternsA.Length; i++)
		{
			// The same test with the roles swapped, where A holds the right-side pattern and B the
			// left-side one.
			int indexB = A.IndexOf(patternsB[i], StringComparison.InvariantCultureIgnoreCase);
			if (indexB != -1)
			{
				int indexA = -1;
				
				if (indexB < B.Length)
				{
					indexA = B.IndexOf(patternsA[i], indexB, StringComparison.InvariantCultureIgnoreCase);
				}
				
				if (indexA != -1)
				{
					string restOfA = A.Substring(0, indexB);
					string restOfB = B.Substring(0, indexB);
					
					if (string.Compare(restOfA, restOfB, StringComparison.InvariantCultureIgnoreCase) == 0)
					{
						int remainderIndexB = indexB + patternsB[i].Length;
						int remainderIndexA = indexB + patternsA[i].Length;
						
						string rest2A = A.Substring(remainderIndexB, A.Length - remainderIndexB);
						string rest2B = B.Substring(remainderIndexA, B.Length - remainderIndexA);
						
						if (string.Compare(rest2A, rest2B, StringComparison.InvariantCultureIgnoreCase) == 0)
						{
							return true;
						}
					}
				}
				
			}
		}
		
		return false;
	}
	
	private static int GetNumDifferentCharacters(string A, string B)
	{
		// The score is the length difference plus the mismatched positions in the shared prefix,
		// ignoring case: "Hand_L" vs "hand_r2" gives 1 + 1 = 2.
		int sameLength = 0;
		int diffDifference = 0;
		
		if (A.Length > B.Length)
		{
			sameLength = B.Length;
			diffDifference = A.Length - sameLength;
		}
		else
		{
			sameLength = A.Length;
			diffDifference = B.Length - sameLength;
		}
		
		// Start off with the raw difference in lengths
		int numDifferentCharacters = diffDifference;
		
		// Now look to count all of the individual differences
		string lowerCaseA = A.ToLowerInvariant();
		string lowerCaseB = B.ToLowerInvariant();

		
		for (int i = 0; i < sameLength; i++)
		{
			if (lowerCaseA[i] != lowerCaseB[i])
			{
				numDifferentCharacters++;
			}
		}
	
		return numDifferentCharacters;
	}	
}
