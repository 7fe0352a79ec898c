/*
 * Tests DatabaseObject and DatabaseArray in memory and, through BigDBImpl over MemoryChannel, what
 * a save sends. MemoryChannel answers the callback calls from memory by method id: the arguments
 * go through protobuf serialization and back before answer sees them, and the reply does the same
 * before success gets it, so the client sees only what the wire format carries. One counter
 * numbers both created objects and saved changesets, and Saves keeps every save request for the
 * asserts.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using PlayerIOClient.Internal;
using Xunit;
using Ch = PlayerIOClient.Internal.PlayerIOChannel;
using Wire = PlayerIOClient.Internal.MPB.Serializer;

namespace Game.Tests
{
	/// <summary>
	/// DatabaseObject and DatabaseArray: typed getters and their defaults, property paths through
	/// nested objects and arrays, removal, and what a changed object sends when it is saved.
	/// </summary>
	public class DatabaseObjectTests
	{
		/// <summary>
		/// A channel that answers the BigDB calls (create 82, load 85, save 88, player object 103)
		/// from memory; requests and replies pass through their protobuf bytes as over HTTP.
		/// </summary>
		internal class MemoryChannel : Ch
		{
			/// <summary>
			/// Keyed "table/key", the form the create and load cases build.
			/// </summary>
			public readonly Dictionary<string, Ch.ObjectItem> Stored = new Dictionary<string, Ch.ObjectItem>();
			public readonly List<Ch.ObjectBulkRequest> Saves = new List<Ch.ObjectBulkRequest>();
			/// <summary>
			/// Shared by create and save: the first created object gets "1", and a later save of
			/// one changeset gets "2".
			/// </summary>
			int version;
			public override string DeviceId { get; set; }
			public override string Token { get; set; }
			public override O Call<A, O, E>(int methodId, A args) { throw new NotSupportedException(); }
			public override void Call<A, O, E>(int methodId, A args, Callback<O> success, Callback<E> error)
			{
				// The round trip hands answer a copy of the request as a server would receive it,
				// and the reply goes back through the same bytes.
				PlayerIOClient.Internal.MPB.IMessage reply = answer(methodId, Wire.Deserialize<A>(Wire.Serialize(args)));
				// Success runs inline, before Call returns; an unknown method throws from answer
				// instead of reaching the error callback.
				if (success != null) success(Wire.Deserialize<O>(Wire.Serialize(reply)));
			}
			PlayerIOClient.Internal.MPB.IMessage answer(int method, object args)
			{
				switch (method) {
					case 82:
						var created = new Ch.ObjectWriteResponse { Objects = new List<Ch.ObjectItem>() };
						foreach (Ch.ObjectNew o in ((Ch.ObjectWriteRequest)args).Objects) {
							var item = new Ch.ObjectItem { Key = o.Key, Version = (++version).ToString(), Properties = o.Properties };
							Stored[o.Table + "/" + o.Key] = item;
							created.Objects.Add(item);
						}
						return created;
					case 85:
						var loaded = new Ch.ObjectGetResponse { Objects = new List<Ch.ObjectItem>() };
						foreach (Ch.ObjectId id in ((Ch.ObjectGetRequest)args).ObjectIds)
							foreach (string key in id.Keys)
								if (Stored.ContainsKey(id.Table + "/" + key)) loaded.Objects.Add(Stored[id.Table + "/" + key]);
						return loaded;
					case 88:
						var save = (Ch.ObjectBulkRequest)args;
						Saves.Add(save);
						// One new version per changeset, in changeset order.
						return new Ch.ObjectBulkResponse { Versions = save.Changesets.ConvertAll(c => (++version).ToString()) };
					case 103:
						// Always answers with the object stored as PlayerObjects/me, so a test
						// creates that object first.
						return new Ch.LoadMyPlayerObjectOutput { PlayerObject = Stored["PlayerObjects/me"] };
				}
				throw new NotSupportedException("method " + method);
			}
		}

		[Fact]
		public void TypedGettersUseDefaultsOnlyForMissingValues()
		{
			var o = new DatabaseObject().Set("name", "ann").Set("level", 3).Set("ratio", 0.5f).Set("when", new DateTime(2020, 1, 2));
			Assert.Equal("ann", o.GetString("name"));
			// A default is used only when the property is missing; the stored 3 wins over 7.
			Assert.Equal(3, o.GetInt("level", 7));
			Assert.Equal(7, o.GetInt("missing", 7));
			Assert.Equal("x", o.GetString("missing", "x"));
			Assert.Equal(0.5f, o.GetFloat("ratio"));
			Assert.Equal(new DateTime(2020, 1, 2), o.GetDateTime("when"));
			Assert.Null(o.GetObject("missing"));
			// Without a default a missing property throws, and a wrong type throws even when a
			// default is given.
			Assert.Throws<PlayerIOError>(() => o.GetInt("missing"));
			Assert.Throws<PlayerIOError>(() => o.GetString("level"));
			Assert.Throws<PlayerIOError>(() => o.GetInt("name", 1));
		}

		[Fact]
		public void PathsReachIntoNestedObjectsAndArrays()
		{
			var o = new DatabaseObject();
			// A dotted path creates the intermediate object "stats".
			o.Set("stats.best", 10);
			// Setting index 2 after index 0 leaves a gap at 1, yet Count is 3; the next Set fills
			// that gap with an object.
			var ranges = new DatabaseArray().Set(0, 5).Set(2, 9);
			o.Set("ranges", ranges);
			o.Set("ranges.1", new DatabaseObject().Set("x", "y"));

			Assert.Equal(10, o.GetObject("stats").GetInt("best"));
			Assert.True(o.Contains("stats.best"));
			Assert.Equal(3, o.GetArray("ranges").Count);
			Assert.Equal(9, o.GetInt("ranges.2"));
			Assert.Equal("y", o.GetString("ranges.1.x"));
			// An index past the end gives the default, 0.
			Assert.Equal(0, ranges.GetInt(3, 0));
			Assert.False(o.Contains("stats.best.deeper"));
			// Properties keep insertion order; "stats" came first through the path.
			Assert.Equal(new[] { "stats", "ranges" }, o.Properties);

			o.Remove("stats.best");
			// Setting null removes the property, whereas removing "stats.best" leaves its parent
			// object in place.
			o.Set("ranges", (DatabaseArray)null);
			Assert.False(o.Contains("stats.best"));
			Assert.True(o.Contains("stats"));
			Assert.False(o.Contains("ranges"));
		}

		[Fact]
		public void SaveSendsOnlyTheChangesAgainstTheLoadedVersion()
		{
			var channel = new MemoryChannel();
			var db = new BigDBImpl(channel);
			db.CreateObject("PlayerObjects", "me", new DatabaseObject().Set("a", 1).Set("b", "x").Set("n.c", 2), null);
			DatabaseObject me = null;
			// MemoryChannel runs the callback inline, so me is set by the next line.
			db.LoadMyPlayerObject(o => me = o);
			Assert.Equal("PlayerObjects", me.Table);

			me.Set("a", 2).Remove("b").Set("n.d", 3);
			bool saved = false;
			// The first argument turns up as CreateIfMissing in the request.
			me.Save(true, false, () => saved = true, null);

			Assert.True(saved);
			Ch.ObjectBulkRequest save = Assert.Single(channel.Saves);
			Assert.True(save.CreateIfMissing);
			Ch.ObjectChanges changes = Assert.Single(save.Changesets);
			Assert.Equal("me", changes.Key);
			// "1" is the version given at create, so the save only applies against the loaded
			// version.
			Assert.Equal("1", changes.OnlyIfVersion);
			// Sets come first and the removal of b last; n carries only its new sub-property d
			// rather than the whole object, and a removal has a null Value.
			Assert.Equal(new[] { "a", "n", "b" }, changes.Changes.ConvertAll(c => c.Name));
			Assert.Equal(2, changes.Changes[0].Value.Int);
			Assert.Equal("d", Assert.Single(changes.Changes[1].Value.ObjectProperties).Name);
			Assert.Null(changes.Changes[2].Value);
		}
	}
}
