/*
 * Serializable per-platform build settings whose iOS entries are turned into a bash script that
 * drives Xcode builds. OnSave builds the whole script as one string, writes it to
 * autobuild_xcode.sh in the folder above the Unity Assets folder, and returns that path. Every
 * value placed in a shell command passes through ShellQuote, and the project name is URL-escaped
 * before it goes into the curl query.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class AutobuildSettings
{
	public string displayName;
	public bool enabled;
}

[System.Serializable]
public class iOSAutobuildSettings : AutobuildSettings
{
	public string bundleId;
	public string profileDescription;
	public string profileName;
	
	public string FTP;
	public string testFlightTeamToken;
	public string testFlightAPIToken;
	public string testFlightDistribution;
}

[System.Serializable]
public class AndroidAutobuildSettings : AutobuildSettings
{
	
}

[System.Serializable]
public class WebPlayerAutobuildSettings : AutobuildSettings
{
	
}

[System.Serializable]
public class AutobuildData 
{
	public string projectName;
	
	public AndroidAutobuildSettings[] androidSettings;
	public iOSAutobuildSettings[] iOSSettings;
	public WebPlayerAutobuildSettings[] webPlayerSettings;

	/// <summary>
	/// The fixed header sources a shared include script and writes a props file before any
	/// per-target line, so each emitted fnBuildInXcode call can rely on both.
	/// </summary>
	public string OnSave()
	{
		var path = Application.dataPath+"/../";
		var file = path+"autobuild_xcode.sh";
		
		string tempString = "#!/bin/bash\n\n";
		
		tempString += ". $WORKSPACE/Assets/common/autobuild_includes.sh\n\n";
		
		tempString += "echo REMOTE_SSH_BASE_DIRECTORY=develop.example > $WORKSPACE/propsfile\n";
		tempString += "echo REMOTE_SSH_PROJECT_DIRECTORY="+ShellQuote(projectName)+" >> $WORKSPACE/propsfile\n\n";
		// EscapeDataString percent-encodes the name for the query string, and a null projectName
		// becomes an empty value instead of throwing.
		tempString += "curl \"http://develop.example/remotegenerateplist.php?dir="+System.Uri.EscapeDataString(projectName ?? string.Empty)+"&clean=1\"\n";

		tempString += "echo Building propsfile\n";
		tempString += "export oldIdentifier='com.eldevo.${PRODUCT_NAME}'\n";
		
		// Only enabled iOS entries emit a build line, so an all-disabled array yields a script
		// with just the header and footer.
		for(int i = 0; i < iOSSettings.Length; i++)
		{
			if(iOSSettings[i].enabled)
			{
				// The arguments are bundle id, profile description, profile file name with
				// .mobileprovision appended, display name and project name, in that order.
				tempString+="\nfnBuildInXcode "+ShellQuote(iOSSettings[i].bundleId)+" "+ShellQuote(iOSSettings[i].profileDescription)+" "+ShellQuote(iOSSettings[i].profileName+".mobileprovision")+" "+ShellQuote(iOSSettings[i].displayName)+" "+ShellQuote(projectName);
			}
		}
		
		tempString += "\n\necho\n";
		//generate shell script to do this and save it to disk
		
		if(File.Exists(file))
		{
			// Opening the existing file and setting its length to zero empties it before
			// CreateText writes the new script.
			var fs = File.Open(file, FileMode.Open);
			fs.SetLength(0);
			fs.Flush();
			fs.Close();
		}
		
		var sw = File.CreateText(file);
		sw.Write(tempString);
		sw.Close();
		return file;
	}
	
	/// <summary>
	/// Wraps the value in single quotes and turns each inner quote into '\'' (close, escaped quote,
	/// reopen), so it's becomes 'it'\''s'; null becomes ''.
	/// </summary>
	static string ShellQuote(string value)
	{
		return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
	}
	
	/// <summary>
	/// Rebuilds the text line by line, so every line, including the last, ends with
	/// Environment.NewLine whatever endings the file had.
	/// </summary>
	string ReadAllText(string file)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        using (StreamReader sr = new StreamReader(file))
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                sb.AppendLine(line);
            }
        }
        return sb.ToString();
    }
}
