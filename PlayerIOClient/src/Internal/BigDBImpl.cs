/*
 * Implements the BigDB database API over a PlayerIOChannel connection: each public method builds a
 * channel call from one of the nested message classes, sends it asynchronously, and turns the
 * response into DatabaseObjectImpl instances in that message's Convert override. Saves go through
 * a queue shared by all callers. saveChanges snapshots each object's full property tree into a
 * Save and queues it, and startSaves starts queued saves whose objects are not already being
 * saved, flagging those objects through their DatabaseCore. Save.Execute diffs each snapshot
 * against the object's last known server state with getChanges and sends only what differs. On
 * completion it stores the new versions and server state, then Done clears the flags and calls
 * startSaves again so waiting saves can run.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace PlayerIOClient.Internal
{
    using Connection = PlayerIOChannel;
    /// <summary>
    /// Concrete BigDB bound to one channel; every load, create, delete and save issued through an
    /// instance goes over that channel, and all saves from the instance share one queue.
    /// </summary>
    internal class BigDBImpl : BigDB
    {
        #region Private variables

        /// <summary>
        /// Used by every call built here, and read directly by the LoadKeysMessage constructor and
        /// by Save.Execute when sending changes.
        /// </summary>
        private Connection channel;

        /// <summary>
        /// Saves waiting to run, in the order they were requested; every read and write of the list
        /// happens inside a lock on the list itself, both in saveChanges and in startSaves, which
        /// Save.Done also calls when a save completes.
        /// </summary>
        private LinkedList<Save> queuedSaves = new LinkedList<Save>();

        #endregion

        public BigDBImpl(Connection channel)
            : base()
        {
            this.channel = channel;
        }

        public override void CreateObject(string table, string key, DatabaseObject obj, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // The property snapshot is taken here, before the call is sent, so edits made to obj
            // afterwards are not part of the created object.
            createObjects(table, key, obj).CallAsync(successCallback, errorCallback);
        }

        private CreateObjectMessage createObjects(string table, string key, DatabaseObject obj)
        {
            // The same list is sent as the new object's properties and kept on the message, so
            // Convert can build the returned object from it; only the key and version come from
            // the server response.
            List<Connection.PropertyUpdate> props = getAllProperties(obj);
            return new CreateObjectMessage
            {
                Channel = channel,
                Owner = this,
                Table = table,
                Properties = props,
                Objects = new List<Connection.ObjectNew>(1)
                {
                    new Connection.ObjectNew
                    {
                        Table = table,
                        Key = key,
                        Properties = props
                    }
                }
            };
        }

        public override void LoadMyPlayerObject(Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // The result is always placed in the table PlayerObjects, which
            // LoadMyPlayerObjectMessage.Convert fixes; properties, key and version come from the
            // response.
            new LoadMyPlayerObjectMessage
            {
                Channel = channel,
                Owner = this
            }.CallAsync(successCallback, errorCallback);
        }


        public override void Load(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // Delegates to LoadKeys with a one-element key array; a null success callback is
            // passed on as null rather than wrapped, so convert runs only when the caller supplied
            // one.
            LoadKeys(table, new[] { key }, successCallback == null ? null : convert, errorCallback);

            void convert(DatabaseObject[] objs)
            {
                // LoadKeys returns one slot per requested key, null where the key was not found,
                // so a missing key reaches the caller as a null object rather than as an error.
                successCallback(objs != null && objs.Length == 1 ? objs[0] : null);
            }
        }

        public override void LoadKeys(string table, string[] keys, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            new LoadKeysMessage(this, table, keys).CallAsync(successCallback, errorCallback);
        }

        public override void LoadOrCreate(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // Delegates to LoadKeysOrCreate with a one-element key array, passing a null success
            // callback through unchanged as Load does.
            LoadKeysOrCreate(table, new[] { key }, successCallback == null ? null : convert, errorCallback);

            void convert(DatabaseObject[] objs)
            {
                // The only key requested maps to the first element of the result.
                successCallback(objs[0]);
            }
        }

        public override void LoadKeysOrCreate(string table, string[] keys, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            loadKeysOrCreate(table, keys).CallAsync(successCallback, errorCallback);
        }

        private LoadKeysOrCreateMessage loadKeysOrCreate(string table, string[] keys)
        {
            // Uses the same ObjectNewBase request type as CreateObject, but with LoadExisting set
            // and with property-less ObjectNew entries, one per key, all in the given table.
            return new LoadKeysOrCreateMessage
            {
                Owner = this,
                Channel = channel,
                LoadExisting = true,
                Table = table,
                Objects = ListHelper.ConvertAll<string, Connection.ObjectNew>(keys, k => new Connection.ObjectNew { Key = k, Table = table })
            };
        }

        public override void LoadSingle(string table, string index, object[] indexValue, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // indexValue is converted element by element before anything is sent, so an element of
            // an unsupported type throws PlayerIOError here; Limit is fixed at 1 and
            // LoadSingleMessage.Convert reads only the first returned object.
            new LoadSingleMessage
            {
                Channel = channel,
                Owner = this,
                Table = table,
                Index = index,
                IndexValue = convertIndexValue(indexValue),
                Limit = 1
            }.CallAsync(successCallback, errorCallback);
        }

        public override void LoadRange(string table, string index, object[] indexPath, object start, object stop, int limit, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // Start and stop share the same indexPath prefix and differ only in their last
            // element; for example indexPath {"eu"}, start 10 and stop 20 give start values ["eu",
            // 10] and stop values ["eu", 20].
            new LoadRangeMessage
            {
                Owner = this,
                Channel = channel,
                Table = table,
                Index = index,
                StartIndexValue = makeRange(indexPath, start),
                StopIndexValue = makeRange(indexPath, stop),
                Limit = limit
            }.CallAsync(successCallback, errorCallback);
        }

        #region DoSaveChanges and DoSaveChanges helper methods

        protected override void DoSaveChanges(bool useOptimisticLocks, bool fullOverwrite, bool createIfMissing, DatabaseObject[] objects, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            // Always takes the asynchronous path, so the outcome is reported only through the
            // callbacks and the caller is never blocked.
            saveChanges(useOptimisticLocks, fullOverwrite, createIfMissing, objects, true, successCallback, errorCallback);
        }

        /// <summary>
        /// Builds a Save from the objects, queues it and calls startSaves. When callAsync is false
        /// the calling thread then blocks on IsDone until Save.Done runs, and rethrows the stored
        /// error instead of relying only on the callbacks.
        /// </summary>
        private void saveChanges(bool useOptimisticLocks, bool fullOverwrite, bool createIfMissing, DatabaseObject[] objects, bool callAsync, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            Save save = new Save
            {
                Owner = this,
                Objects = new List<DatabaseObject>(objects.Length),
                TargetState = new List<Connection.ObjectChanges>(objects.Length),
                FullOverwrite = fullOverwrite,
                UseOptimisticLocks = useOptimisticLocks,
                CreateIfMissing = createIfMissing,
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            };

            // Validation happens while the Save is being built, so a null object or one not yet in
            // the database throws before anything is queued, and none of the objects in this call
            // are saved.
            for (int i = 0; i != objects.Length; i++)
            {
                DatabaseObject obj = objects[i];
                if (obj == null || !obj.ExistsInDatabase)
                    throw new PlayerIOError(ErrorCode.GeneralError, "You can only save database objects that exists in the database");
                save.Objects.Add(obj);
                // TargetState holds the full property tree as it is now, not a diff; the diff
                // against the last server state is computed later in Save.Execute, when the save
                // actually runs. OnlyIfVersion carries the object's current version only when
                // optimistic locks are requested, otherwise null.
                save.TargetState.Add(new Connection.ObjectChanges()
                {
                    Changes = getAllProperties(obj),
                    Key = obj.Key,
                    OnlyIfVersion = useOptimisticLocks ? getVersion(obj) : null,
                    Table = obj.Table,
                    FullOverwrite = fullOverwrite
                });
            }

            // The save is queued before startSaves runs, so it is considered in the same pass; if
            // one of its objects is already being saved it stays in the queue until that save's
            // Done calls startSaves again.
            lock (queuedSaves)
                queuedSaves.AddLast(save); // queue it up to be saved when possible

            startSaves();

            if (!callAsync)
            {
                // Done signals this event on both success and failure, so the wait ends either way
                // and FinalError tells which.
                save.IsDone.WaitOne();
                if (save.FinalError != null)
                    throw save.FinalError;
            }
        }

        /// <summary>
        /// Walks the queue from the front inside the lock, removing saves that may start and
        /// flagging their objects as saving, and collects them so they can be executed once the
        /// lock is released.
        /// </summary>
        private void startSaves()
        {
            List<Save> executingSaves = null;
            lock (queuedSaves)
            {
                LinkedListNode<Save> queueNode = queuedSaves.First;
                while (queueNode != null) // go through all queued saves and find the ones that should be executed
                {
                    Save save = queueNode.Value;
                    bool shouldBeExecuted = true;

                    // check if save doesn't overlap any save that is already executing
                    if (save.IsSaving)
                    {
                        // The scan stops at the first queued save that touches an object already
                        // being saved, so saves behind it wait as well, even ones for other
                        // objects, and cannot overtake it.
                        shouldBeExecuted = false;
                        break;
                    }
                    else if (shouldBeExecuted)
                    {
                        // go through all objects in the save we're considering and find the newest version of each
                        // to avoid making several saves with the same changes to the same object
                        for (int i = 0; i != save.Objects.Count; i++)
                        {
                            // For each object in this save, later queued saves of the same object
                            // with the same FullOverwrite and UseOptimisticLocks settings supply
                            // its target state, including their OnlyIfVersion, so the newest
                            // queued state is the one sent. When several match, the last in the
                            // queue wins: with saves A, B and C queued for one object and equal
                            // flags, A is sent with C's target state.
                            LinkedListNode<Save> nextNode = queueNode.Next;
                            while (nextNode != null)
                            {
                                Save nextSave = nextNode.Value;
                                for (int j = 0; j < nextSave.Objects.Count; j++)
                                {
                                    // Objects are matched by reference, so two DatabaseObject
                                    // instances loaded separately for the same key are never
                                    // merged here.
                                    if (nextSave.Objects[j] == save.Objects[i] &&
                                        nextSave.FullOverwrite == save.FullOverwrite &&
                                        nextSave.UseOptimisticLocks == save.UseOptimisticLocks)
                                    {
                                        save.TargetState[i] = nextSave.TargetState[j];
                                    }
                                }
                                nextNode = nextNode.Next;
                            }
                        }


                        // Removing the save from the queue and flagging its objects happen in the
                        // same locked section, so another startSaves pass cannot pick the same
                        // save up again.
                        queuedSaves.Remove(queueNode);
                        save.SetSaving(true);

                        if (executingSaves == null)
                            executingSaves = new List<Save>();

                        executingSaves.Add(save);
                    }
                    queueNode = queueNode.Next;
                }
            }

            // Execute runs only after the lock is released, so the channel call and any completion
            // that re-enters startSaves through Done happen outside the locked section.
            if (executingSaves != null)
                foreach (Save save in executingSaves)
                    save.Execute();
        }

        #endregion

        public override void DeleteKeys(string table, string[] keys, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            // All keys go into one ObjectId for the single table; the keys are copied into a new
            // list, so later changes to the caller's array do not alter the request.
            new Connection.DeleteObjectsCall
            {
                Channel = channel,
                ObjectIds = new List<Connection.ObjectId>(1) {
                    new Connection.ObjectId {
                        Table = table,
                        Keys = new List<string>(keys)
                    }
                }
            }.CallAsync(successCallback, errorCallback);
        }

        public override void DeleteRange(string table, string index, object[] indexPath, object start, object stop, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            // Uses the same prefix-plus-tail bounds as LoadRange, so the deleted range runs from
            // indexPath followed by start to indexPath followed by stop.
            new Connection.DeleteIndexRangeCaller
            {
                Channel = channel,
                Table = table,
                Index = index,
                StartIndexValue = makeRange(indexPath, start),
                StopIndexValue = makeRange(indexPath, stop)
            }.CallAsync(successCallback, errorCallback);
        }

        #region Index range method helpers
        /// <summary>
        /// Appends tail to a copy of indexPath; a null tail is left out rather than sent, so the
        /// bound becomes the prefix alone. Example: indexPath {"a", 1} with tail 5 gives three
        /// values, with tail null gives two, and a null indexPath with tail 5 gives one; both null
        /// give an empty array.
        /// </summary>
        private List<Connection.Value> makeRange(object[] indexPath, object tail)
        {
            object[] val = new object[(indexPath == null ? 0 : indexPath.Length) + (tail == null ? 0 : 1)];
            if (indexPath != null)
                Array.Copy(indexPath, val, indexPath.Length);
            if (tail != null)
                val[val.Length - 1] = tail;
            return convertIndexValue(val);
        }

        /// <summary>
        /// Maps each value to a typed channel value by its exact runtime type; anything not listed,
        /// such as short, byte or decimal, throws PlayerIOError, and a null element throws from
        /// GetType before any type test.
        /// </summary>
        private List<Connection.Value> convertIndexValue(params object[] values)
        {
            return ListHelper.ConvertAll<object, Connection.Value>(values, value =>
            {
                // Types are compared with ==, so only the exact listed types pass. DateTime values
                // are sent as whole milliseconds since the Unix epoch, truncated toward zero by
                // the long cast: 1.5 seconds after the epoch becomes 1500.
                Type t = value.GetType();
                if (t == typeof(string))
                    return new Connection.Value { ValueType = Connection.PropertyType.String, String = (string)value };
                else if (t == typeof(int))
                    return new Connection.Value { ValueType = Connection.PropertyType.Int, Int = (int)value };
                else if (t == typeof(uint))
                    return new Connection.Value { ValueType = Connection.PropertyType.UInt, UInt = (uint)value };
                else if (t == typeof(long))
                    return new Connection.Value { ValueType = Connection.PropertyType.Long, Long = (long)value };
                else if (t == typeof(float))
                    return new Connection.Value { ValueType = Connection.PropertyType.Float, Float = (float)value };
                else if (t == typeof(bool))
                    return new Connection.Value { ValueType = Connection.PropertyType.Bool, Bool = (bool)value };
                else if (t == typeof(double))
                    return new Connection.Value { ValueType = Connection.PropertyType.Double, Double = (double)value };
                else if (t == typeof(DateTime))
                    return new Connection.Value { ValueType = Connection.PropertyType.DateTime, DateTime = (long)(((DateTime)value) - (new DateTime(1970, 1, 1))).TotalMilliseconds };
                else
                    throw new PlayerIOError(ErrorCode.InternalError, "You cannot use the type " + t.Name + " in an index value");
            });
        }
        #endregion

        #region Helper methods for BigDB

        /// <summary>
        /// Versions are held as strings on the object's core; getVersion feeds OnlyIfVersion when
        /// optimistic locks are used, and setVersion stores the versions returned after a
        /// successful save.
        /// </summary>
        private static string getVersion(DatabaseObject obj)
        {
            return DatabaseCore<string>.GetVersion(obj);
        }

        private static void setVersion(DatabaseObject obj, string newVersion)
        {
            DatabaseCore<string>.SetVersion(obj, newVersion);
        }

        /// <summary>
        /// Objects keep their properties keyed by name and arrays keyed by index, which is why two
        /// DatabaseCore instantiations, string and int, are used throughout.
        /// </summary>
        private static DatabaseCore<string> getCore(DatabaseObject obj)
        {
            return DatabaseCore<string>.GetCore(obj);
        }

        private static DatabaseCore<int> getCore(DatabaseArray arr)
        {
            return DatabaseCore<int>.GetCore(arr);
        }

        /// <summary>
        /// Gives BuyItemInfo the same property conversion used for saving objects, since its core
        /// is keyed by name like a DatabaseObject's.
        /// </summary>
        internal static List<Connection.PropertyUpdate> GetProperties(BuyItemInfo item)
        {
            return getAllProperties(DatabaseCore<string>.GetCore(item));
        }

        /// <summary>
        /// Computes the updates that turn current into target. New properties and ones whose type
        /// changed are sent whole, nested objects and arrays are diffed recursively, primitives are
        /// sent only when different, and names in current but missing from target are sent with a
        /// null Value. Example: current {a: 1, b: "x"} and target {a: 2, c: true} give [a: 2, c:
        /// true, b: null].
        /// </summary>
        private static List<Connection.PropertyUpdate> getChanges(List<Connection.PropertyUpdate> current, List<Connection.PropertyUpdate> target)
        {
            List<Connection.PropertyUpdate> changes = new List<Connection.PropertyUpdate>();
            foreach (Connection.PropertyUpdate updatedProp in target)
            {
                // Lookup is a linear scan by name, so the work grows with the product of the
                // property counts at each level; a null current makes every target property count
                // as new.
                Connection.Value obj = null;
                if (current != null)
                    foreach (Connection.PropertyUpdate c in current)
                    {
                        if (c.Name == updatedProp.Name)
                        {
                            obj = c.Value;
                            break;
                        }
                    }
                // A property that is new or has changed type is sent as it stands in target,
                // including its whole nested tree for objects and arrays.
                if (obj == null || obj.ValueType != updatedProp.Value.ValueType)
                {
                    changes.Add(updatedProp);
                }
                else
                {
                    switch (updatedProp.Value.ValueType)
                    {
                        case Connection.PropertyType.Obj: {
                                // A nested object is always emitted, even when its own diff is
                                // empty, so any object that contains a nested object or array
                                // yields at least one change and is always sent by Save.Execute.
                                List<Connection.PropertyUpdate> val = obj != null && obj.ValueType == Connection.PropertyType.Obj ? getChanges(obj.ObjectProperties, updatedProp.Value.ObjectProperties) : updatedProp.Value.ObjectProperties;
                                changes.Add(new Connection.PropertyUpdate
                                {
                                    Name = updatedProp.Name,
                                    Value = new Connection.Value
                                    {
                                        ValueType = Connection.PropertyType.Obj,
                                        ObjectProperties = val
                                    }
                                });
                                break;
                            }
                        case Connection.PropertyType.Array:
                            {
                                // Arrays follow the same rule as nested objects, with the slots
                                // diffed by index through the ArrayUpdate overload.
                                List<Connection.ArrayUpdate> val = obj != null && obj.ValueType == Connection.PropertyType.Array ? getChanges(obj.ArrayProperties, updatedProp.Value.ArrayProperties) : updatedProp.Value.ArrayProperties;
                                changes.Add(new Connection.PropertyUpdate
                                {
                                    Name = updatedProp.Name,
                                    Value = new Connection.Value()
                                    {
                                        ValueType = Connection.PropertyType.Array,
                                        ArrayProperties = val
                                    }
                                });
                                break;
                            }
                        case Connection.PropertyType.String:
                            // Primitive cases add the target property only when the value differs;
                            // Float and Double compare with ==, so a NaN on both sides always
                            // counts as a change.
                            if (obj.String != updatedProp.Value.String) changes.Add(updatedProp); break;
                        case Connection.PropertyType.Int:
                            if (obj.Int != updatedProp.Value.Int) changes.Add(updatedProp); break;
                        case Connection.PropertyType.UInt:
                            if (obj.UInt != updatedProp.Value.UInt) changes.Add(updatedProp); break;
                        case Connection.PropertyType.Long:
                            if (obj.Long != updatedProp.Value.Long) changes.Add(updatedProp); break;
                        case Connection.PropertyType.Bool:
                            if (obj.Bool != updatedProp.Value.Bool) changes.Add(updatedProp); break;
                        case Connection.PropertyType.Float:
                            if (obj.Float != updatedProp.Value.Float) changes.Add(updatedProp); break;
                        case Connection.PropertyType.Double:
                            if (obj.Double != updatedProp.Value.Double) changes.Add(updatedProp); break;
                        case Connection.PropertyType.ByteArray:
                            // Byte arrays are compared by content with equal, not by reference, so
                            // an equal copy is not sent again.
                            if (!equal(obj.ByteArray, updatedProp.Value.ByteArray)) changes.Add(updatedProp); break;
                        case Connection.PropertyType.DateTime:
                            if (obj.DateTime != updatedProp.Value.DateTime) changes.Add(updatedProp); break;
                    }
                }
            }
            // find deleted props in current that doesn't exist in target
            if (current != null)
                foreach (Connection.PropertyUpdate c in current)
                {
                    bool found = false;
                    foreach (Connection.PropertyUpdate updatedProp in target)
                    {
                        if (c.Name == updatedProp.Name)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // A removed property is represented by an update that carries only its
                        // name and a null Value.
                        changes.Add(new Connection.PropertyUpdate
                        {
                            Name = c.Name,
                            Value = null
                        });
                    }
                }

            return changes;
        }

        /// <summary>
        /// Same algorithm as the property overload, with array slots matched by Index instead of by
        /// name. Example: current [0: "a", 1: "b"] and target [0: "a"] give only [1: null], since
        /// slot 0 is unchanged.
        /// </summary>
        private static List<Connection.ArrayUpdate> getChanges(List<Connection.ArrayUpdate> current, List<Connection.ArrayUpdate> target)
        {
            List<Connection.ArrayUpdate> changes = new List<Connection.ArrayUpdate>();
            foreach (Connection.ArrayUpdate updatedProp in target)
            {
                Connection.Value obj = null;
                if (current != null)
                    foreach (Connection.ArrayUpdate c in current)
                    {
                        if (c.Index == updatedProp.Index)
                        {
                            obj = c.Value;
                            break;
                        }
                    }
                if (obj == null || obj.ValueType != updatedProp.Value.ValueType)
                {
                    changes.Add(updatedProp);
                }
                else
                {
                    switch (updatedProp.Value.ValueType)
                    {
                        case Connection.PropertyType.Obj:
                            {
                                // The two getChanges overloads call each other, which handles
                                // objects inside arrays and arrays inside objects to any depth.
                                List<Connection.PropertyUpdate> val = obj != null && obj.ValueType == Connection.PropertyType.Obj ? getChanges(obj.ObjectProperties, updatedProp.Value.ObjectProperties) : updatedProp.Value.ObjectProperties;
                                changes.Add(new Connection.ArrayUpdate
                                {
                                    Index = updatedProp.Index,
                                    Value = new Connection.Value()
                                    {
                                        ValueType = Connection.PropertyType.Obj,
                                        ObjectProperties = val
                                    }
                                });
                                break;
                            }
                        case Connection.PropertyType.Array:
                            {
                                List<Connection.ArrayUpdate> val = obj != null && obj.ValueType == Connection.PropertyType.Array ? getChanges(obj.ArrayProperties, updatedProp.Value.ArrayProperties) : updatedProp.Value.ArrayProperties;
                                changes.Add(new Connection.ArrayUpdate
                                {
                                    Index = updatedProp.Index,
                                    Value = new Connection.Value()
                                    {
                                        ValueType = Connection.PropertyType.Array,
                                        ArrayProperties = val
                                    }
                                });
                                break;
                            }
                        case Connection.PropertyType.String:
                            if (obj.String != updatedProp.Value.String) changes.Add(updatedProp); break;
                        case Connection.PropertyType.Int:
                            if (obj.Int != updatedProp.Value.Int) changes.Add(updatedProp); break;
                        case Connection.PropertyType.UInt:
                            if (obj.UInt != updatedProp.Value.UInt) changes.Add(updatedProp); break;
                        case Connection.PropertyType.Long:
                            if (obj.Long != updatedProp.Value.Long) changes.Add(updatedProp); break;
                        case Connection.PropertyType.Bool:
                            if (obj.Bool != updatedProp.Value.Bool) changes.Add(updatedProp); break;
                        case Connection.PropertyType.Float:
                            if (obj.Float != updatedProp.Value.Float) changes.Add(updatedProp); break;
                        case Connection.PropertyType.Double:
                            if (obj.Double != updatedProp.Value.Double) changes.Add(updatedProp); break;
                        case Connection.PropertyType.ByteArray:
                            if (!equal(obj.ByteArray, updatedProp.Value.ByteArray)) changes.Add(updatedProp); break;
                        case Connection.PropertyType.DateTime:
                            if (obj.DateTime != updatedProp.Value.DateTime) changes.Add(updatedProp); break;
                    }
                }
            }
            // find deleted props in current that doesn't exist in target
            if (current != null)
                foreach (Connection.ArrayUpdate c in current)
                {
                    bool found = false;
                    foreach (Connection.ArrayUpdate updatedProp in target)
                    {
                        if (c.Index == updatedProp.Index)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        changes.Add(new Connection.ArrayUpdate
                        {
                            Index = c.Index,
                            Value = null
                        });
                    }
                }
            return changes;
        }

        /// <summary>
        /// Null equals only null; otherwise the lengths are compared first and then the bytes in
        /// order, returning false at the first difference.
        /// </summary>
        private static bool equal(byte[] a, byte[] b)
        {
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (b == null && a != null))
                return false;
            else if (a.Length != b.Length)
                return false;
            else
            {
                for (int i = 0; i != a.Length; i++)
                    if (a[i] != b[i])
                        return false;
                return true;
            }
        }
        /// <summary>
        /// Converts the live object into a newly built PropertyUpdate tree, so the result can be
        /// kept as a snapshot, sent, and later stored as ServerState.
        /// </summary>
        private static List<Connection.PropertyUpdate> getAllProperties(DatabaseObject obj)
        {
            return getAllProperties(getCore(obj));
        }

        /// <summary>
        /// Recurses into nested objects and arrays and hands every other value kind to getValue;
        /// entries appear in the order core.Properties enumerates them.
        /// </summary>
        private static List<Connection.PropertyUpdate> getAllProperties(DatabaseCore<string> core)
        {
            List<Connection.PropertyUpdate> props = new List<Connection.PropertyUpdate>();
            foreach (KeyValuePair<string, DatabaseProp> prop in core.Properties)
            {
                switch (prop.Value.Type)
                {
                    case DbValueType.Obj:
                        props.Add(new Connection.PropertyUpdate
                        {
                            Name = prop.Key,
                            Value = new Connection.Value()
                            {
                                ValueType = Connection.PropertyType.Obj,
                                ObjectProperties = getAllProperties(getCore(prop.Value.GetObject()))
                            }
                        });
                        break;
                    case DbValueType.Array:
                        props.Add(new Connection.PropertyUpdate
                        {
                            Name = prop.Key,
                            Value = new Connection.Value()
                            {
                                ValueType = Connection.PropertyType.Array,
                                ArrayProperties = getAllProperties(getCore(prop.Value.GetArray()))
                            }
                        });
                        break;
                    default:
                        props.Add(new Connection.PropertyUpdate
                        {
                            Name = prop.Key,
                            Value = getValue(prop.Value)
                        });
                        break;
                }
            }
            return props;
        }

        private static List<Connection.ArrayUpdate> getAllProperties(DatabaseCore<int> core)
        {
            // Array counterpart: produces one ArrayUpdate per entry in core.Properties, each
            // carrying its original index.
            List<Connection.ArrayUpdate> props = new List<Connection.ArrayUpdate>();
            foreach (KeyValuePair<int, DatabaseProp> prop in core.Properties)
            {
                switch (prop.Value.Type)
                {
                    case DbValueType.Obj:
                        props.Add(new Connection.ArrayUpdate
                        {
                            Index = prop.Key,
                            Value = new Connection.Value()
                            {
                                ValueType = Connection.PropertyType.Obj,
                                ObjectProperties = getAllProperties(getCore(prop.Value.GetObject()))
                            }
                        });
                        break;
                    case DbValueType.Array:
                        props.Add(new Connection.ArrayUpdate
                        {
                            Index = prop.Key,
                            Value = new Connection.Value()
                            {
                                ValueType = Connection.PropertyType.Array,
                                ArrayProperties = getAllProperties(getCore(prop.Value.GetArray()))
                            }
                        });
                        break;
                    default:
                        props.Add(new Connection.ArrayUpdate
                        {
                            Index = prop.Key,
                            Value = getValue(prop.Value)
                        });
                        break;
                }
            }
            return props;
        }

        /// <summary>
        /// Converts one stored value to its wire form. Byte arrays are copied, so later edits to
        /// the object's array cannot change a snapshot that is waiting to be saved, and DateTime
        /// becomes whole milliseconds since the Unix epoch, as in convertIndexValue.
        /// </summary>
        private static Connection.Value getValue(DatabaseProp value)
        {
            switch (value.Type)
            {
                case DbValueType.String:
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.String,
                        String = value.GetString()
                    };
                case DbValueType.Int:
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.Int,
                        Int = value.GetInt()
                    };
                case DbValueType.UInt:
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.UInt,
                        UInt = value.GetUInt()
                    };
                case DbValueType.Long:
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.Long,
                        Long = value.GetLong()
                    };
                case DbValueType.Bool:
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.Bool,
                        Bool = value.GetBool()
                    };
                case DbValueType.Float:
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.Float,
                        Float = value.GetFloat()
                    };
                case DbValueType.Double:
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.Double,
                        Double = value.GetDouble()
                    };
                case DbValueType.ByteArray:
                    byte[] arr = value.GetBytes();
                    byte[] arr2 = new byte[arr.Length];
                    Array.Copy(arr, arr2, arr.Length);
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.ByteArray,
                        ByteArray = arr2
                    };
                case DbValueType.DateTime:
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.DateTime,
                        DateTime = (long)(value.GetDateTime() - (new DateTime(1970, 1, 1))).TotalMilliseconds
                    };
                case DbValueType.Obj:
                    // Nested objects and arrays here are converted by calling getValue on each
                    // entry, which recurses to any depth.
                    IDictionary<string, DatabaseProp> objProps = getCore(value.GetObject()).Properties;
                    var convertedObjProps = new List<Connection.PropertyUpdate>(objProps.Count);
                    foreach (KeyValuePair<string, DatabaseProp> p in objProps)
                    {
                        convertedObjProps.Add(new Connection.PropertyUpdate
                        {
                            Name = p.Key,
                            Value = getValue(p.Value)
                        });
                    }
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.Obj,
                        ObjectProperties = convertedObjProps
                    };
                case DbValueType.Array:
                    IDictionary<int, DatabaseProp> arrayProps = getCore(value.GetArray()).Properties;
                    var convertedArrayProps = new List<Connection.ArrayUpdate>(arrayProps.Count);
                    foreach (KeyValuePair<int, DatabaseProp> p in arrayProps)
                    {
                        convertedArrayProps.Add(new Connection.ArrayUpdate
                        {
                            Index = p.Key,
                            Value = getValue(p.Value)
                        });
                    }
                    return new Connection.Value
                    {
                        ValueType = Connection.PropertyType.Array,
                        ArrayProperties = convertedArrayProps
                    };
                default:
                    // Any DbValueType without a case throws, so a new value type needs a case here
                    // as well as in getChanges.
                    throw new Exception("Unexpected DbValueType:" + value.Type);
            }
        }
        #endregion

        #region Messages

        /// <summary>
        /// Convert builds the result from the properties that were sent with the request, plus the
        /// key and version of the first object in the write response.
        /// </summary>
        public class CreateObjectMessage : Connection.ObjectNewBase<DatabaseObject>
        {
            public BigDB Owner;
            public string Table;
            public List<Connection.PropertyUpdate> Properties;

            public override DatabaseObject Convert(Connection.ObjectWriteResponse output)
            {
                return new DatabaseObjectImpl(Owner, Table, output.Objects[0].Key, output.Objects[0].Version, Properties, false);
            }
        }

        public class LoadMyPlayerObjectMessage : Connection.LoadMyPlayerObjectCall<DatabaseObject>
        {
            public BigDB Owner;

            public override DatabaseObject Convert(Connection.LoadMyPlayerObjectOutput output)
            {
                // The table name is fixed to PlayerObjects; key, version and properties all come
                // from the returned player object.
                return new DatabaseObjectImpl(Owner, "PlayerObjects", output.PlayerObject.Key, output.PlayerObject.Version, output.PlayerObject.Properties, true);
            }
        }

        public class LoadKeysMessage : Connection.ObjectGetBase<DatabaseObject[]>
        {
            public BigDB Owner;
            public string Table;
            public string[] Keys;

            /// <summary>
            /// Throws before any request is built when keys is empty; the key array is kept so
            /// Convert can return results in request order.
            /// </summary>
            public LoadKeysMessage(BigDBImpl owner, string table, string[] keys)
            {
                if (keys.Length == 0)
                    throw new PlayerIOError(ErrorCode.GeneralError, "You must specify at least one key to load");
                Channel = owner.channel;
                Owner = owner;
                Table = table;
                Keys = keys;
                ObjectIds = new List<Connection.ObjectId>(1) { new Connection.ObjectId { Table = table, Keys = new List<string>(keys) } };
            }

            public override DatabaseObject[] Convert(Connection.ObjectGetResponse output)
            {
                // Results are matched by key, giving one slot per requested key in request order
                // with null for keys not returned. Example: keys {"a", "b"} with only b returned
                // give [null, b]; a key listed twice gives two separate objects built from the
                // same item.
                DatabaseObject[] objs = new DatabaseObject[Keys.Length];
                for (int i = 0; i != Keys.Length; i++)
                {
                    string key = Keys[i];
                    Connection.ObjectItem obj = output.Objects == null ? null : output.Objects.Find(o => o.Key == key);
                    objs[i] = obj != null ? new DatabaseObjectImpl(Owner, Table, obj.Key, obj.Version, obj.Properties, false) : null;
                }
                return objs;
            }
        }

        private class LoadKeysOrCreateMessage : Connection.ObjectNewBase<DatabaseObject[]>
        {
            public BigDB Owner;
            public string Table;

            public override DatabaseObject[] Convert(Connection.ObjectWriteResponse output)
            {
                // Results follow the server's order, not the requested key order; a null Objects
                // list yields an empty array rather than null.
                if (output.Objects == null) return new DatabaseObject[0];
                return ListHelper.ConvertToArray<Connection.ObjectItem, DatabaseObjectImpl>(output.Objects, obj => new DatabaseObjectImpl(Owner, Table, obj.Key, obj.Version, obj.Properties, false));
            }
        }

        public class LoadSingleMessage : Connection.LoadMatchingObjectsCall<DatabaseObject>
        {
            public BigDB Owner;

            public override DatabaseObject Convert(Connection.LoadMatchingObjectsOutput output)
            {
                // Only the first returned object is used; a null Objects list means no match and
                // yields null.
                return output.Objects != null ? new DatabaseObjectImpl(Owner, Table, output.Objects[0].Key, output.Objects[0].Version, output.Objects[0].Properties, false) : null;
            }
        }

        public class LoadRangeMessage : Connection.LoadIndexRangeCaller<DatabaseObject[]>
        {
            public BigDB Owner;

            public override DatabaseObject[] Convert(Connection.LoadIndexRangeOutput output)
            {
                // Every returned object is converted, in the order the server returned them.
                return ListHelper.ConvertToArray<Connection.ObjectItem, DatabaseObjectImpl>(output.Objects, o => new DatabaseObjectImpl(Owner, Table, o.Key, o.Version, o.Properties, false));
            }
        }

        #endregion

        /// <summary>
        /// One pending or running save: Objects[i] pairs with TargetState[i], the flags are those
        /// the caller chose, and the callbacks and wait handle report completion.
        /// </summary>
        private class Save
        {
            public BigDBImpl Owner;
            public List<DatabaseObject> Objects;
            public List<Connection.ObjectChanges> TargetState;
            public bool FullOverwrite;
            public bool UseOptimisticLocks;
            public bool CreateIfMissing;
            public Callback SuccessCallback;
            public Callback<PlayerIOError> ErrorCallback;

            /// <summary>
            /// True when any object in this save is part of a running save; the flag lives on each
            /// object's DatabaseCore, so it is shared by every Save that holds the same object.
            /// </summary>
            public bool IsSaving
            {
                get
                {
                    foreach (DatabaseObject obj in Objects)
                        if (BigDBImpl.getCore(obj).IsSaving)
                            return true;
                    return false;
                }
            }

            public void SetSaving(bool value)
            {
                foreach (DatabaseObject obj in Objects)
                    BigDBImpl.getCore(obj).IsSaving = value;
            }

            /// <summary>
            /// Set by Done on both success and failure; only the blocking path in saveChanges waits
            /// on it.
            /// </summary>
            public ManualResetEvent IsDone = new ManualResetEvent(false);
            public PlayerIOError FinalError = null;
            /// <summary>
            /// Clears the saving flags and calls startSaves before signalling and calling back, so
            /// queued saves of the same objects can start as soon as this one ends. Exceptions
            /// thrown by either callback are caught and discarded, so they cannot stop that chain.
            /// </summary>
            public void Done(PlayerIOError error)
            {
                SetSaving(false);
                Owner.startSaves();
                FinalError = error;
                IsDone.Set();
                if (error == null && SuccessCallback != null)
                {
                    try
                    {
                        SuccessCallback();
                    }
                    catch
                    {
                    }
                }
                else if (error != null && ErrorCallback != null)
                {
                    try
                    {
                        ErrorCallback(error);
                    }
                    catch
                    {
                    }
                }
            }

            /// <summary>
            /// Builds one SaveObjectChanges call for all objects in this save. With FullOverwrite
            /// or no known server state the whole target tree is sent, otherwise only its diff
            /// against ServerState; objects with an empty diff that are not full overwrites are
            /// left out of the request.
            /// </summary>
            public void Execute()
            {
                List<Connection.ObjectChanges> changes = new List<Connection.ObjectChanges>();
                List<int> sent = new List<int>();
                for (int i = 0; i != TargetState.Count; i++)
                {
                    // ServerState is read with as, so a missing or differently typed state counts
                    // as unknown and the full target tree is sent.
                    List<Connection.PropertyUpdate> serverState = BigDBImpl.getCore(Objects[i]).ServerState as List<Connection.PropertyUpdate>;
                    List<Connection.PropertyUpdate> changesForThis = serverState != null && !TargetState[i].FullOverwrite ?
                        BigDBImpl.getChanges(serverState, TargetState[i].Changes) :
                        TargetState[i].Changes;
                    if (changesForThis.Count > 0 || TargetState[i].FullOverwrite) // need to send ChangeObjectMessage
                    {
                        sent.Add(i);
                        changes.Add(new Connection.ObjectChanges
                        {
                            Changes = changesForThis,
                            FullOverwrite = TargetState[i].FullOverwrite,
                            Key = TargetState[i].Key,
                            OnlyIfVersion = TargetState[i].OnlyIfVersion,
                            Table = TargetState[i].Table
                        });
                    }
                }

                if (changes.Count > 0)
                {
                    // newVersions is indexed in step with the objects that were sent (sent[n] is
                    // the index in Objects of the n-th); unchanged objects keep their version.
                    Owner.channel.SaveObjectChanges(Connection.LockType.LockAll, changes, CreateIfMissing,
                        (List<string> newVersions) =>
                        {
                            // Example: Objects [A, B, C] with only A and C sent give sent [0, 2],
                            // so newVersions[0] goes to A and newVersions[1] to C; the loop stops
                            // at the shorter of the two lists.
                            for (int n = 0; n != sent.Count && n != newVersions.Count; n++)
                                BigDBImpl.setVersion(Objects[sent[n]], newVersions[n]);
                            // ServerState is replaced for every object in the save, unsent ones
                            // included, so the next diff starts from the state this save aimed at.
                            for (int i = 0; i != Objects.Count; i++)
                            {
                                var obj = Objects[i];
                                BigDBImpl.getCore(obj).ServerState = TargetState[i].Changes;
                            }
                            Done(null);
                        },
                        (PlayerIOError error) =>
                        {
                            // On failure versions and ServerState stay as they were, so a later
                            // save diffs against the last successful state.
                            Done(error);
                        });
                }
                else
                {
                    // With nothing to send the save still completes through Done, so callbacks
                    // fire and waiting saves get started.
                    Done(null);
                }
            }
        }
    }
}
