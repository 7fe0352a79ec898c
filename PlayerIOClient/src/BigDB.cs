namespace PlayerIOClient {
	/// <summary>
	/// Base for hosted database access. Every operation completes through callbacks, and each
	/// shorter overload fills the missing callbacks with null. DeleteKeys with only table and keys
	/// passes null for both callbacks.
	/// </summary>
	public abstract class BigDB {

		#region Create

		/// <summary>
		/// Creates a new DatabaseObject in the given table, with the given values.
		/// </summary>
		/// <param name="table">The name of the table to create the object in.</param>
		/// <param name="key">Optional, null to let the roleserver choose an auto-generated key.</param>
		/// <param name="obj">The initial properties for this object</param>
		public abstract void CreateObject(string table, string key, DatabaseObject obj, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// A null key lets the server generate one. The created object arrives through
		/// successCallback.
		/// </summary>
		public void CreateObject(string table, string key, DatabaseObject obj, Callback<DatabaseObject> successCallback)
		{ this.CreateObject(table, key, obj, successCallback, null); }

		#endregion
		#region Load

		/// <summary>
		/// Load the player object of the currently authenticated user.
		/// This method may only be accessed by authenticated users.
		/// </summary>
		public abstract void LoadMyPlayerObject(Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// Works only for an authenticated connection. Otherwise the failure goes to errorCallback,
		/// which is null in the short overload.
		/// </summary>
		public void LoadMyPlayerObject(Callback<DatabaseObject> successCallback) { this.LoadMyPlayerObject(successCallback, null); }

		/// <summary>
		/// Loads a single DatabaseObject and returns it via a DatabaseObject.
		/// </summary>
		/// <param name="key">The primary key of the object</param>
		public abstract void Load(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// Passes null for errorCallback.
		/// </summary>
		public void Load(string table, string key, Callback<DatabaseObject> successCallback) { this.Load(table, key, successCallback, null); }

		/// <summary>
		/// Tries to load the given object, if not found, it will be created with the same key as used in the request.
		/// </summary>
		public abstract void LoadOrCreate(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// Passes null for errorCallback. Callers cannot tell from the result whether the object
		/// was loaded or newly created.
		/// </summary>
		public void LoadOrCreate(string table, string key, Callback<DatabaseObject> successCallback) { this.LoadOrCreate(table, key, successCallback, null); }

		/// <summary>
		/// Loads an set of objects from their (primary) keys, and returns the result as a set of DatabaseObjects.
		/// Objects will be returned in the order they are requested, empty objects are returned if a key does not exist.
		/// The error ‘ObjectTableDoesNotExist’ will be thrown if a table does not exist, error ‘ObjectIndexesNotReady’ is thrown if a table has non-ready indexes.
		/// </summary>
		public abstract void LoadKeys(string table, string[] keys, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// Passes null for errorCallback, so a missing table or unready indexes are not reported to
		/// the caller.
		/// </summary>
		public void LoadKeys(string table, string[] keys, Callback<DatabaseObject[]> successCallback) { this.LoadKeys(table, keys, successCallback, null); }

		/// <summary>
		/// Loads an set of objects from their (primary) keys, creates empty objects if not in the database, and returns the result as a set of DatabaseObjects.
		/// Objects will be returned in the order they are requested, empty objects are returned if a key does not exist.
		/// The error ‘ObjectTableDoesNotExist’ will be thrown if a table does not exist, error ‘ObjectIndexesNotReady’ is thrown if a table has non-ready indexes.
		/// </summary>
		public abstract void LoadKeysOrCreate(string table, string[] keys, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// Same forwarding as LoadKeys, but keys not found are created rather than returned empty.
		/// </summary>
		public void LoadKeysOrCreate(string table, string[] keys, Callback<DatabaseObject[]> successCallback) { this.LoadKeysOrCreate(table, keys, successCallback, null); }

		/// <summary>
		/// Loads a single, unique, DatabaseObject from an index, if multiple objects are returned using this method, the error ObjectIndexError.UniqueKeyViolation is thrown.
		/// If resultset contains no objects null is returned.
		/// The error ‘ObjectIndexError.IndexDoesNotExist’ is thrown if an index does not exist.
		/// </summary>
		/// <param name="index">The name of the index to load from.</param>
		/// <param name="indexValue">The path to load matching objects by.</param>
		public abstract void LoadSingle(string table, string index, object[] indexValue, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// successCallback may receive null when nothing matches, so it must handle a null object.
		/// </summary>
		public void LoadSingle(string table, string index, object[] indexValue, Callback<DatabaseObject> successCallback) { this.LoadSingle(table, index, indexValue, successCallback, null); }

		/// <summary>
		/// Loads a range of objects from an index.
		/// </summary>
		/// <param name="index">The name of the index to load from.</param>
		/// <param name="indexPath">The path to load matching objects by.</param>
		/// <param name="start">Where to start, if not included in the index there needs to be another comparison to determine the limits.</param>
		/// <param name="stop">Where to stop, if not included in the index there needs to be another comparison to determine the limits.</param>
		/// <param name="limit">The maximum number of results to return.</param>
		public abstract void LoadRange(string table, string index, object[] indexPath, object start, object stop, int limit, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// indexPath fixes the leading index values, and start and stop bound the next one. At most
		/// limit objects are returned.
		/// </summary>
		public void LoadRange(string table, string index, object[] indexPath, object start, object stop, int limit, Callback<DatabaseObject[]> successCallback) { this.LoadRange(table, index, indexPath, start, stop, limit, successCallback, null); }

		#endregion
		#region Save

		/// <summary>
		/// Saves changes to existing objects, or inserts non-existing.
		/// The keys standard property “Key” is used to identify the objects.
		/// </summary>
		/// <param name="useOptimisticLocks">Defines the server behaviour if your object have been changed since you loaded it. See you the Developer Guide for in-depth explanations.</param>
		public void SaveChanges(bool useOptimisticLocks, bool fullOverwrite, DatabaseObject[] objects, Callback successCallback)
		{ this.DoSaveChanges(useOptimisticLocks, fullOverwrite, false, objects, successCallback, null); }
		/// <summary>
		/// Saves changes to existing objects, or inserts non-existing.
		/// The keys standard property “Key” is used to identify the objects.
		/// </summary>
		/// <param name="useOptimisticLocks">Defines the server behaviour if your object have been changed since you loaded it. See you the Developer Guide for in-depth explanations.</param>
		public void SaveChanges(bool useOptimisticLocks, bool fullOverwrite, DatabaseObject[] objects, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{ this.DoSaveChanges(useOptimisticLocks, fullOverwrite, false, objects, successCallback, errorCallback); }
		
		/// <summary>
		/// Saves changes to existing objects, or inserts non-existing.
		/// The keys standard property “Key” is used to identify the objects.
		/// </summary>
		/// <param name="useOptimisticLocks">Defines the server behaviour if your object have been changed since you loaded it. See you the Developer Guide for in-depth explanations.</param>
		protected abstract void DoSaveChanges(bool useOptimisticLocks, bool fullOverwrite, bool createIfMissing, DatabaseObject[] objects, Callback successCallback, Callback<PlayerIOError> errorCallback);
		
		/// <summary>
		/// This is the only route that can pass createIfMissing as true. Both public SaveChanges
		/// overloads always pass false.
		/// </summary>
		internal void InternalDoSaveChanges(bool useOptimisticLocks, bool fullOverwrite, bool createIfMissing, DatabaseObject[] objects, Callback successCallback, Callback<PlayerIOError> errorCallback) {
			this.DoSaveChanges(useOptimisticLocks, fullOverwrite, createIfMissing, objects, successCallback, errorCallback);
		}

		#endregion
		#region DeleteKeys

		/// <summary>
		/// Deletes an array of objects from a table from their primary keys.
		/// </summary>
		public void DeleteKeys(string table, params string[] keys)
		{ this.DeleteKeys(table, keys, null, null); }
		/// <summary>
		/// Deletes an array of objects from a table from their primary keys.
		/// </summary>
		public void DeleteKeys(string table, string[] keys, Callback successCallback)
		{ this.DeleteKeys(table, keys, successCallback, null); }
		/// <summary>
		/// Deletes an array of objects from a table from their primary keys.
		/// </summary>
		public abstract void DeleteKeys(string table, string[] keys, Callback successCallback, Callback<PlayerIOError> errorCallback);

		#endregion
		#region DeleteRange

		/// <summary>
		/// Deletes a range of objects from an index. The objects are deleted from the entire table from all indexes.
		/// </summary>
		/// <param name="index">The name of the index to delete from.</param>
		/// <param name="indexPath">The path to delete matching objects by.</param>
		/// <param name="start">Where to start, if not included in the index there needs to be another comparison to determine the limits.</param>
		/// <param name="stop">Where to stop, if not included in the index there needs to be another comparison to determine the limits.</param>
		public void DeleteRange(string table, string index, object[] indexPath, object start, object stop)
		{ this.DeleteRange(table, index, indexPath, start, stop, null, null); }
		/// <summary>
		/// Deletes a range of objects from an index. The objects are deleted from the entire table from all indexes.
		/// </summary>
		/// <param name="index">The name of the index to delete from.</param>
		/// <param name="indexPath">The path to delete matching objects by.</param>
		/// <param name="start">Where to start, if not included in the index there needs to be another comparison to determine the limits.</param>
		/// <param name="stop">Where to stop, if not included in the index there needs to be another comparison to determine the limits.</param>
		public void DeleteRange(string table, string index, object[] indexPath, object start, object stop, Callback successCallback)
		{ this.DeleteRange(table, index, indexPath, start, stop, successCallback, null); }
		/// <summary>
		/// Deletes a range of objects from an index. The objects are deleted from the entire table from all indexes.
		/// </summary>
		/// <param name="index">The name of the index to delete from.</param>
		/// <param name="indexPath">The path to delete matching objects by.</param>
		/// <param name="start">Where to start, if not included in the index there needs to be another comparison to determine the limits.</param>
		/// <param name="stop">Where to stop, if not included in the index there needs to be another comparison to determine the limits.</param>
		public abstract void DeleteRange(string table, string index, object[] indexPath, object start, object stop, Callback successCallback, Callback<PlayerIOError> errorCallback);

		#endregion
	}

}
