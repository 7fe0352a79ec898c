/// <summary>
/// Holds scene-assigned prefab transforms and hint objects and serves them through a singleton.
/// Awake sorts the Hints fields into an in-game list and a shell list. It also indexes the
/// z-test-off shader variants by name so that GetShader can swap a shader for its variant.
/// </summary>
public class Prefabs : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform goal;
	public UnityEngine.Transform collectionElement;
	public UnityEngine.Transform friendElement;
	public UnityEngine.Transform tournamentPrizeElement;
	public UnityEngine.Transform optionElement;
	public UnityEngine.Transform debugSettings;
	public UnityEngine.Transform tournamentResults;
	public UnityEngine.Transform scrollPage;
	public Hints hints = new Hints();
	public System.Collections.Generic.List<UnityEngine.Shader> zTestOffShaders = new System.Collections.Generic.List<UnityEngine.Shader>();
	internal System.Collections.Generic.List<UnityEngine.Transform> inGameHints = new System.Collections.Generic.List<UnityEngine.Transform>();
	internal System.Collections.Generic.List<UnityEngine.Transform> shellHints = new System.Collections.Generic.List<UnityEngine.Transform>();
	/// <summary>
	/// Filled in Awake; until then GetShader returns every shader unchanged.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, UnityEngine.Shader> zTestOffShaderDictionary = new System.Collections.Generic.Dictionary<string, UnityEngine.Shader>();

	internal static Prefabs instance
	{
		get
		{
			return Singleton<Prefabs>.instance;
		}
	}


	public UnityEngine.Shader GetShader(UnityEngine.Shader s, string prefab)
	{
		// The variant is found by suffixing the shader's own name: a shader named Foo maps to a
		// registered shader named Foo-Z-Test-Off, and a shader without such a variant comes back
		// as passed in.
		if (zTestOffShaderDictionary.ContainsKey(s.name + "-Z-Test-Off"))
		{
			return zTestOffShaderDictionary[s.name + "-Z-Test-Off"];
		}
		return s;
	}


	public void Awake()
	{
		inGameHints.Add(hints.swap);
		inGameHints.Add(hints.shotgun);
		inGameHints.Add(hints.machinegun);
		inGameHints.Add(hints.dodge);
		inGameHints.Add(hints.enemyBullet);
		inGameHints.Add(hints.pistol);
		inGameHints.Add(hints.powerActive);
		inGameHints.Add(hints.characterUnlocked);
		inGameHints.Add(hints.rewardFromAchievement);
		inGameHints.Add(hints.infiniteAmmo);
		inGameHints.Add(hints.dice);
		inGameHints.Add(hints.shield);
		inGameHints.Add(hints.boxDropped);
		shellHints.Add(hints.fiveOfSix);
		shellHints.Add(hints.noGunfighterSelected);
		shellHints.Add(hints.pistolProfile);
		shellHints.Add(hints.shotgunProfile);
		shellHints.Add(hints.machinegunProfile);
		shellHints.Add(hints.canAffordShotgun);
		shellHints.Add(hints.canAffordMachinegun);
		shellHints.Add(hints.levelSelect);
		shellHints.Add(hints.squadSelect);
		shellHints.Add(hints.allDead);
		shellHints.Add(hints.warning);
		shellHints.Add(hints.dead);
		shellHints.Add(hints.powerInfo);
		shellHints.Add(hints.powerUnlocked);
		shellHints.Add(hints.boxOpened);
		shellHints.Add(hints.upgradeRewarded);
		shellHints.Add(hints.tournamentUnlocked);
		foreach (UnityEngine.Shader i_shader in zTestOffShaders)
		{
			// Dictionary.Add throws ArgumentException if two listed shaders share a name, ending
			// the loop early.
			zTestOffShaderDictionary.Add(i_shader.name, i_shader);
		}
	}
}
