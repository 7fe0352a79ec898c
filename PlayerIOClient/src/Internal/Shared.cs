/*
 * Supplies two key builders that turn a string into a dictionary key, and LockWrapper, an
 * IDictionary that takes a lock on the wrapped Dictionary instance around each read and write.
 * Members that hand data out (Keys, Values and both enumerators) copy it into a fresh array or
 * list while holding the lock and return that copy. Callers can then iterate without holding the
 * lock, and later writes do not change what they see. Code that reaches the wrapped dictionary
 * directly shares this protection only if it locks on the same object.
 */
using System.Collections.Generic;
using System.Collections;

namespace PlayerIOClient.Internal
{
	class KeyBuilderStr : InitialValueProvider<string>
	{
		public override string MakeKey(string value)
		{
			return value;
		}

		/// <summary>
		/// Adds no initial entries; MakeKey uses string keys unchanged.
		/// </summary>
		public override void AddInitialValues(IDictionary<string, ValueMapper> dict)
		{}
	}

	class KeyBuilderInt : InitialValueProvider<int>
	{
		public override int MakeKey(string value)
		{
			int intValue;
					
			if( int.TryParse(value, out intValue) )
			{
				return intValue;
			}
			else
			{
				// Any text that is not an int, including null, maps to -1, so such strings share a
				// key with "-1" itself.
				return -1;
			}
		}

		/// <summary>
		/// Like the string builder, this adds no initial entries.
		/// </summary>
		public override void AddInitialValues(IDictionary<int, ValueMapper> dict)
		{}
	}
	
    internal class LockWrapper<Kx, V> : IDictionary<Kx, V>
    {
        private Dictionary<Kx, V> dict;
					
		public LockWrapper(Dictionary<Kx, V> dict)
		{
			this.dict = dict;
		}

                #region IDictionary<K,V> Members

        public void Add(Kx key, V value)
        {
			// Dictionary.Add throws on a duplicate key; the exception propagates and the lock is
			// released.
			lock( dict ) { dict.Add(key, value); }
        }

        public bool ContainsKey(Kx key)
        {
			lock( dict ) { return dict.ContainsKey(key); }
        }

        public ICollection<Kx> Keys
        {
            get 
			{
				Kx[] keycopy;
				lock( dict )
				{
					// Sizing and copying happen inside one lock, so the count and the copied keys
					// come from the same state.
					keycopy = new Kx[dict.Keys.Count];
    	            dict.Keys.CopyTo(keycopy,0);
					return keycopy;
				}                 
			}
        }

        public bool Remove(Kx key)
        {
			lock( dict ) { return dict.Remove(key); }
       
        }

        public bool TryGetValue(Kx key, out V value)
        {
			lock( dict ) { return dict.TryGetValue(key, out value); }
        }

        public ICollection<V> Values
        {
            get 
			{ 
				V[] valuecopy; 
				lock( dict ) 
				{
					valuecopy = new V[dict.Values.Count];                   
        	        dict.Values.CopyTo(valuecopy, 0);
					return valuecopy;
				}
			}
        }

        public V this[Kx key]
        {
           get { lock( dict ) { return dict[key]; } } 
           set { lock( dict ) { dict[key] = value; } } 
        }

                #endregion

                #region ICollection<KeyValuePair<K,V>> Members

        public void Add(KeyValuePair<Kx, V> item)
        {
			lock( dict ) { dict.Add(item.Key, item.Value); }
        }

        public void Clear()
        {
			lock( dict ) { dict.Clear(); }
        }

        public bool Contains(KeyValuePair<Kx, V> item)
        {
			lock( dict ) { return dict.ContainsKey(item.Key); }
        }

        public void CopyTo(KeyValuePair<Kx, V>[] array, int arrayIndex)
        {
			// Dictionary implements the pair-based CopyTo explicitly, which is why the cast is
			// needed.
			lock( dict ) { ((IDictionary<Kx, V>)dict).CopyTo(array, arrayIndex); }
        }

        public int Count
        {
            get { lock( dict ) { return dict.Count; }}
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<Kx, V> item)
        {
			// Through the collection interface, Dictionary removes the entry only when both the
			// key and the value match.
			lock( dict ) { return ((ICollection<KeyValuePair<Kx, V>>)dict).Remove(item); }
        }

                #endregion

                #region IEnumerable<KeyValuePair<K,V>> Members

        public IEnumerator<KeyValuePair<Kx, V>> GetEnumerator()
        {
            lock( dict )
            {
				// The Enumerator constructor copies every pair while this lock is held, so the
				// returned enumerator never touches the live dictionary.
				return new Enumerator(dict);
            }
        }

                #endregion
					
				public class Enumerator : IEnumerator<KeyValuePair<Kx,V>>
				{
					private KeyValuePair<Kx,V>[] arr;
					/// <summary>
					/// Starts before the first element. MoveNext pre-increments, so the first call
					/// moves to index 0; for two pairs, the third call returns false.
					/// </summary>
					private int location = -1;

					public Enumerator (Dictionary<Kx,V> dict)
					{
						arr = new KeyValuePair<Kx, V>[dict.Count];
						int n = 0;
						foreach(KeyValuePair<Kx,V> item in dict)
						{
							arr[n++] = item;
						}
					}
					
					public KeyValuePair<Kx,V> Current {
						get {
							return arr[location];
						}
					}
				
					object System.Collections.IEnumerator.Current {
						get {
							return arr[location];
						}
					}
				
					public bool MoveNext ()
					{
						return ++location < arr.Length;
					}
				
					public void Reset ()
					{
						// Rewinds over the same snapshot, so pairs added after construction are
						// not seen.
						location = -1;
					}
				
					public void Dispose ()
					{}
				}
					
                #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
			// The non-generic path boxes each pair into a list under the lock and then enumerates
			// that list.
			List<object> items = new List<object>();
			lock( dict )
			{
				foreach(object obj in dict)
				items.Add(obj);
			}
			return  items.GetEnumerator();
        }

                #endregion
    }
}
