using System.IO;
using PlayerIOClient;
using UnityEngine;
using Xunit;

/// <summary>
/// InventoryManager and EquipmentManager: buying with game currency, and their values kept through
/// a save and a load of SaveDataInterface. The data they start from is written by the test.
/// </summary>
[Collection("Engine")]
public class InventoryTests
{
	const int Item = 910001, Other = 910002, Slot = 910100, Hat = 910101, OtherHat = 910102;

	/// <summary>
	/// Starting data in a folder of its own under the data root, removed again on Dispose; then a
	/// SaveDataInterface with the inventory, equipment and analytics Saveables below it, initialized
	/// with no player object, so every value holds its default.
	/// </summary>
	sealed class Saved : System.IDisposable
	{
		readonly string folder = Path.Combine(Path.GetDirectoryName(Application.dataPath), JsonFolder.JSON_ROOT_FOLDER, "InventoryTests");
		internal InventoryManager inventory;
		internal EquipmentManager equipment;

		internal Saved()
		{
			EngineLoop.Reset();
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "InventoryData.json"), "{\"defaultItems\": [{\"id\": " + Item + ", \"numberOfItems\": 2}], \"defaultBaseCurrency\": 100, \"defaultPremiumCurrency\": 5}");
			File.WriteAllText(Path.Combine(folder, "EquipmentData.json"), "{\"entries\": [{\"id\": " + Slot + ", \"displayName\": \"hat slot\", \"defaultItem\": " + Hat + "}]}");
			File.WriteAllText(Path.Combine(folder, "AnalyticsSettingsData.json"), "{\"buckets\": []}");
			JsonManager.Clear();
			EVTALIALogin.loggedIn = false;
			EVTALIALogin.MyPlayerObject = null;

			GameObject root = new GameObject("SaveDataInterface");
			root.AddComponent<SaveDataInterface>();
			inventory = Child(root, "Inventory").AddComponent<InventoryManager>();
			equipment = Child(root, "Equipment").AddComponent<EquipmentManager>();
			Child(root, "Analytics").AddComponent<AnalyticsManager>();
			SaveDataInterface.Initialize(root, false);
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		public void Dispose()
		{
			EVTALIALogin.loggedIn = false;
			EVTALIALogin.MyPlayerObject = null;
			Directory.Delete(folder, true);
			JsonManager.Clear();
			EngineLoop.Reset();
		}
	}

	[Fact]
	public void PurchasePaysAndGrantsOrChangesNothingWhenShort()
	{
		using (Saved game = new Saved())
		{
			InventoryManager inventory = game.inventory;
			Assert.Equal(2, inventory.GetItemCount(Item));

			Assert.True(inventory.AttemptPurchase(60, 0, Item));
			Assert.Equal(40, inventory.baseCurrency);
			Assert.Equal(3, inventory.GetItemCount(Item));

			Assert.False(inventory.AttemptPurchase(60, 0, Item));
			Assert.False(inventory.AttemptPurchase(0, 6, Other));
			Assert.Equal(40, inventory.baseCurrency);
			Assert.Equal(5, inventory.premiumCurrency);
			Assert.Equal(3, inventory.GetItemCount(Item));
			Assert.Equal(0, inventory.GetItemCount(Other));

			// a paid pack grants each of its listings
			Assert.True(inventory.AttemptPurchase(0, 0, new ItemListing[] { new ItemListing(Other, 4), new ItemListing(Item, 1) }));
			Assert.Equal(4, inventory.GetItemCount(Other));
			Assert.Equal(4, inventory.GetItemCount(Item));
		}
	}

	/// <summary>A registered user's player object, loaded from the backend stand-in.</summary>
	static DatabaseObject PlayerObject(string user)
	{
		Client client = null;
		PlayerIO.QuickConnect.SimpleRegister("game", user, "secret", null, null, null, null, null, null, c => client = c, e => Assert.Fail(e.Message));
		Assert.True(EngineLoop.RunUntil(() => client != null, 10));
		DatabaseObject playerObject = null;
		client.BigDB.LoadMyPlayerObject(o => playerObject = o, e => Assert.Fail(e.Message));
		Assert.True(EngineLoop.RunUntil(() => playerObject != null, 10));
		return playerObject;
	}

	[Fact]
	public void CountsAndEquipmentSurviveSaveAndLoad()
	{
		var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		free.Start();
		int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Backend.BackendServer server = new Backend.BackendServer(port).Start();
		System.Environment.SetEnvironmentVariable(PlayerIO.ApiUrlVariable, "http://127.0.0.1:" + port + "/api");
		try
		{
			using (Saved game = new Saved())
			{
				InventoryManager inventory = game.inventory;
				EquipmentManager.EquipmentSlot slot = EquipmentManager.instance.equipmentSlots[Slot];
				Assert.Equal(Hat, slot.Get().id);
				EVTALIALogin.loggedIn = true;
				EVTALIALogin.MyPlayerObject = PlayerObject("saver");

				inventory.AttemptPurchase(30, 2, Item);
				inventory.SetItemCount(Other, 7);
				slot.Set(new ManagedEntryRef(OtherHat));
				Assert.Equal(OtherHat, slot.Get().id);
				SaveDataInterface.Save();
				Assert.True(EngineLoop.RunUntil(() => !SaveDataInterface.playerSaveInProgress, 10));

				inventory.baseCurrency = 0;
				inventory.premiumCurrency = 0;
				inventory.SetItemCount(Item, 0);
				inventory.AddItems(Other, -7);
				slot.Set(new ManagedEntryRef(Hat));
				// the values come back from the stored object, not from the one in memory
				DatabaseObject stored = null;
				PlayerIO.QuickConnect.SimpleConnect("game", "saver", "secret", null, c => c.BigDB.LoadMyPlayerObject(o => stored = o), e => Assert.Fail(e.Message));
				Assert.True(EngineLoop.RunUntil(() => stored != null, 10));
				EVTALIALogin.MyPlayerObject = stored;
				SaveDataInterface.Load();

				Assert.Equal(70, inventory.baseCurrency);
				Assert.Equal(3, inventory.premiumCurrency);
				Assert.Equal(3, inventory.GetItemCount(Item));
				Assert.Equal(7, inventory.GetItemCount(Other));
				Assert.Equal(OtherHat, slot.Get().id);
			}
		}
		finally
		{
			server.Stop();
			System.Environment.SetEnvironmentVariable(PlayerIO.ApiUrlVariable, null);
		}
	}
}
