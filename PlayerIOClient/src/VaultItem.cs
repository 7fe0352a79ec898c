/*
 * Exposes a stored item's properties read-only, on top of a DatabaseCore<string> that holds them.
 * Each getter passes a property expression to the core's DeepGet or PerformDeepAction and converts
 * the returned value with a matching Get method. Count, Properties and enumeration cover only the
 * core's top-level Properties. Id, ItemKey and PurchaseDate are set once by a derived class's
 * constructor and have private setters, so they cannot be changed from outside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
    public abstract class VaultItem : IEnumerable<KeyValuePair<string, object>>
    {

        /// <summary>
        /// Holds all property data and every member below reads through it, so it must be non-null
        /// before any getter, Count, enumeration or ToString is used.
        /// </summary>
        internal DatabaseCore<string> Core;

        public string Id { get; private set; }
        public string ItemKey { get; private set; }
        public DateTime PurchaseDate { get; private set; }

        protected VaultItem(string id, string itemKey, DateTime purchaseDate, DatabaseCore<string> core)
        {
            Id = id;
            ItemKey = itemKey;
            PurchaseDate = purchaseDate;
            Core = core;
        }

        public override string ToString()
        {

            return "Id:" + Id + ", Key:" + ItemKey + " " + Core.ToString();
        }

        #region IEnumerable

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (var pair in Core.Properties)
            {
                // Values are converted with GetAsObject, so callers see plain objects rather than
                // the core's Properties values.
                yield return new KeyValuePair<string, object>(pair.Key, pair.Value.GetAsObject());
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Returns the core's own enumerator, so non-generic enumeration yields Core.Properties
            // entries without the GetAsObject conversion done by the generic enumerator.
            return Core.Properties.GetEnumerator();
        }

        #endregion IEnumerable

        #region Get / Set Property

        public int Count
        {
            get
            {
                return Core.Properties.Count;
            }
        }

        /// <summary>
        /// Read-only indexer. A property that GetValue cannot find gives null here as well.
        /// </summary>
        public object this[string propertyExpression]
        {
            get
            {
                return GetValue(propertyExpression);
            }
        }
        public ICollection<string> Properties
        {
            get
            {
                return Core.Properties.Keys;
            }
        }

        /// <summary>
        /// True exactly when the Get action on the core returns a non-null value for the
        /// expression. Unlike Properties, this goes through the expression rather than the
        /// top-level key list.
        /// </summary>
        public bool Contains(string propertyExpression)
        {
            return Core.PerformDeepAction(propertyExpression, DeepOperation.Get, null) != null;
        }

        public bool TryGetValue(string propertyExpression, out object value)
        {
            // Same lookup as Contains. On a miss, value is set to null, because an out parameter
            // must be assigned before returning.
            var val = Core.PerformDeepAction(propertyExpression, DeepOperation.Get, null);
            if (val != null)
            {
                value = val.GetAsObject();
                return true;
            }

            value = null;
            return false;
        }

        public object GetValue(string propertyExpression)
        {
            // DeepGet is called with false here, and its result may be null, which is mapped to a
            // null return.
            var val = Core.DeepGet(propertyExpression, false);
            return val == null ? null : val.GetAsObject();
        }

        /// <summary>
        /// The single-argument getters pass true to DeepGet and call the conversion on its result
        /// without a null check. The overloads with a default instead pass false and return
        /// defaultValue when DeepGet gives null.
        /// </summary>
        public string GetString(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetString();
        }
        public string GetString(string propertyExpression, string defaultValue)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val != null ? val.GetString() : defaultValue;
        }
        /// <summary>
        /// For example, GetInt("x", 5) returns 5 when DeepGet yields null for "x", and otherwise
        /// returns the value converted by GetInt.
        /// </summary>
        public int GetInt(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetInt();
        }
        public int GetInt(string propertyExpression, int defaultValue)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val != null ? val.GetInt() : defaultValue;
        }

        public uint GetUInt(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetUInt();
        }
        public uint GetUInt(string propertyExpression, uint defaultValue)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val != null ? val.GetUInt() : defaultValue;
        }

        public long GetLong(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetLong();
        }
        public long GetLong(string propertyExpression, long defaultValue)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val != null ? val.GetLong() : defaultValue;
        }

        public bool GetBool(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetBool();
        }
        public bool GetBool(string propertyExpression, bool defaultValue)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val != null ? val.GetBool() : defaultValue;
        }

        public float GetFloat(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetFloat();
        }
        public float GetFloat(string propertyExpression, float defaultValue)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val != null ? val.GetFloat() : defaultValue;
        }

        public double GetDouble(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetDouble();
        }
        public double GetDouble(string propertyExpression, double defaultValue)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val != null ? val.GetDouble() : defaultValue;
        }

        /// <summary>
        /// Unlike the other single-argument getters, this one passes false and returns null when
        /// DeepGet yields null, so it behaves like GetBytes(expression, null).
        /// </summary>
        public byte[] GetBytes(string propertyExpression)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val == null ? null : val.GetBytes();
        }
        public byte[] GetBytes(string propertyExpression, byte[] defaultValue)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val != null ? val.GetBytes() : defaultValue;
        }

        public DateTime GetDateTime(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetDateTime();
        }
        public DateTime GetDateTime(string propertyExpression, DateTime defaultValue)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val != null ? val.GetDateTime() : defaultValue;
        }

        /// <summary>
        /// Object and array lookups follow the same null-returning pattern as GetBytes and have no
        /// default-value overloads.
        /// </summary>
        public DatabaseObject GetObject(string propertyExpression)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val == null ? null : val.GetObject();
        }

        public DatabaseArray GetArray(string propertyExpression)
        {
            var val = Core.DeepGet(propertyExpression, false);
            return val == null ? null : val.GetArray();
        }

        #endregion Get / Set Property
    }
}
