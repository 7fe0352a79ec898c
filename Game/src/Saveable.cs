/*
 * Base for components that own save data. Each subclass stores values in SaveDataInterface under
 * keys prefixed with its runtime class name, and receives Init, AddDefaults, Save and Load calls
 * from SaveDataInterface during setup, saving and loading.
 */
using UnityEngine;

public abstract class Saveable : MonoBehaviour
{
  delegate void UpdateDictionary(string name, object val);
    private string className; 
    
	string classNameGetter
    {
        get
        {
            if (className == null)
            {
                // Computed once per instance. For example, a subclass Foo storing "score" uses the
                // key "Foo_score".
                className = GetType().Name + "_";
            }
            return className; 
        }
    }

    /// <summary>
    /// Registers the prefixed key with its default value; this must run before the Set and Get
    /// helpers use that key.
    /// </summary>
    protected SaveDataInterface.DataEntry AddDictionaryValue(string name, object val)
    {
        return new SaveDataInterface.DataEntry(val, classNameGetter + name); 
    }

    protected void SetDictionaryValue(string name, object val)
    {
        // An unregistered key throws KeyNotFoundException here, whereas SaveDataInterface.Set only
        // logs an error.
        SaveDataInterface.SaveEntriesDictionary[classNameGetter + name].Set(val); 
    }

    /// <summary>
    /// A missing counter starts at 1, so the first call counts once; an existing entry must hold an
    /// int for the cast to work.
    /// </summary>
    protected void Increment(string key)
    {
        string keyName = classNameGetter + key;
        if (!SaveDataInterface.SaveEntriesDictionary.ContainsKey(keyName))
        {
            SaveDataInterface.Add(keyName, 1);
        }
        else
        {
            SaveDataInterface.SaveEntriesDictionary[keyName].Set((int)SaveDataInterface.SaveEntriesDictionary[keyName].Get() + 1);
        }
    }

    protected object GetDictionaryValue(string name)
    {
        return SaveDataInterface.SaveEntriesDictionary[classNameGetter + name].Get(); 
    }

	public virtual void Init()
	{
	}

    public virtual void AddDefaults()
    {
    }

    public virtual void Save()
    {
    }

    public virtual void Load()
    {
    }
}
