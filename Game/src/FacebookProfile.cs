/*
 * Holds one Facebook user's id and name together with picture-loading state. Equality and hashing
 * use only id and name, so separate instances for the same user compare equal and hash alike.
 */
using UnityEngine;

public class FacebookProfile
{
    public string id;
    public string name;
    public bool isSilhouette;
    public MUITextureAsset loadedImage;
    public bool isLoading;
    public int loadAttempts;
    internal WWW pictureMetadataRequest;
    internal WWW imageLoader;

    internal FacebookProfile(string id, string name)
    {
        this.id = id;
        this.name = name;
    }

    public override int GetHashCode()
    {
        // XOR of the two string hashes; id and name must be non-null here.
        return this.id.GetHashCode() ^ this.name.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        // A non-FacebookProfile argument becomes null under the cast, so the comparison returns
        // false.
        return this == (obj as FacebookProfile);
    }

    public static bool operator ==(FacebookProfile a, FacebookProfile b)
    {
        if (object.ReferenceEquals(a, null))
        {
            return object.ReferenceEquals(b, null);
        }
        if (object.ReferenceEquals(b, null))
        {
            return false;
        }
        return a.id == b.id && a.name == b.name;
    }

    public static bool operator !=(FacebookProfile a, FacebookProfile b)
    {
        return !(a == b);
    }
}
