using UnityEngine;

/// <summary>
/// Base device profile: it reports high quality, all bundles and no low memory. Subclasses can
/// override the virtual members. Access it through the Singleton-backed instance.
/// </summary>
public class SystemIdentifier : MonoBehaviour
{
	public static SystemIdentifier instance
	{
		get{ return Singleton<SystemIdentifier>.instance; }
	}
	
	/// <summary>
	/// These cache the HIGH_END_GRAPHICS_OVERRIDE pref, which CheckGraphicsOverride loads once.
	/// </summary>
	protected static bool hasCheckedGraphicsOverride = false;
	protected static bool graphicsOverrideSet;
	protected static bool graphicsOverrideToHighEnd;
	
	/// <summary>
	/// A device rated low end stores 1 (force high end), and any other device stores 0.
	/// </summary>
	public static void ToggleQualityLevel()
	{
		// Load first, so the hasChecked flag stops a later load from overwriting the values set
		// below.
		CheckGraphicsOverride();
		
		bool needHighEnd = instance.IsLowEndGraphicsDevice();
		PlayerPrefs.SetInt("HIGH_END_GRAPHICS_OVERRIDE", needHighEnd ? 1 : 0);
		
		// Update cache:
		
		graphicsOverrideSet = true;
		graphicsOverrideToHighEnd = needHighEnd;
		
		instance.SetupShaderLOD();
	}
	
	protected static void CheckGraphicsOverride()
	{
		if(!hasCheckedGraphicsOverride)
		{
			hasCheckedGraphicsOverride = true;
			
			// -1 means no override is stored. 1 forces high end, and any other stored value forces
			// low end.
			int overrideToHighEnd = PlayerPrefs.GetInt("HIGH_END_GRAPHICS_OVERRIDE", -1);
			
			graphicsOverrideSet = overrideToHighEnd != -1;
			graphicsOverrideToHighEnd = overrideToHighEnd == 1;
		}
	}
	
	public virtual void LogSystemInfo()
	{
		GeneratedPlugin.DebugLog(
			"SystemInfo.deviceModel " + SystemInfo.deviceModel + "\n" +
			"SystemInfo.deviceName " + SystemInfo.deviceName + "\n" +
			"SystemInfo.deviceUniqueIdentifier " + SystemInfo.deviceUniqueIdentifier + "\n" +
			"DeviceInfo.GetDeviceUDID() " + DeviceInfo.GetDeviceUDID() + "\n" +
			
			"SystemInfo.graphicsDeviceID " + SystemInfo.graphicsDeviceID + "\n" +
			"SystemInfo.graphicsDeviceName " + SystemInfo.graphicsDeviceName + "\n" +
			"SystemInfo.graphicsDeviceVendor " + SystemInfo.graphicsDeviceVendor + "\n" +
			"SystemInfo.graphicsDeviceVendorID " + SystemInfo.graphicsDeviceVendorID + "\n" +
			"SystemInfo.graphicsDeviceVersion " + SystemInfo.graphicsDeviceVersion + "\n" +
			"SystemInfo.graphicsMemorySize " + SystemInfo.graphicsMemorySize + "\n" +
			"SystemInfo.graphicsPixelFillrate " + SystemInfo.graphicsPixelFillrate + "\n" +
			"SystemInfo.graphicsShaderLevel " + SystemInfo.graphicsShaderLevel + "\n" +
			
			"SystemInfo.operatingSystem " + SystemInfo.operatingSystem + "\n" +
			"SystemInfo.processorCount " + SystemInfo.processorCount + "\n" +
			"SystemInfo.processorType " + SystemInfo.processorType + "\n" +
			"SystemInfo.supportsImageEffects " + SystemInfo.supportsImageEffects + "\n" +
			"SystemInfo.supportsRenderTextures " + SystemInfo.supportsRenderTextures + "\n" +
			"SystemInfo.supportsShadows " + SystemInfo.supportsShadows + "\n" +
			"SystemInfo.supportsVertexPrograms " + SystemInfo.supportsVertexPrograms + "\n" +
			"SystemInfo.systemMemorySize " + SystemInfo.systemMemorySize + "\n" +
			
			"Screen.width " + Screen.width + "\n" +
			"Screen.height " + Screen.height + "\n" +
			
			"Application.internetReachability " + Application.internetReachability + "\n" +
			"");
	}
	
	public virtual DeviceQualityRating GetDeviceQualityRating()
	{
		return DeviceQualityRating.High;
	}
	
	public virtual bool IsLowEndGraphicsDevice()
	{
		return GetDeviceQualityRating() == DeviceQualityRating.Low;
	}
	
	public virtual bool IsMidRangeGraphicsDevice()
	{
		return GetDeviceQualityRating() == DeviceQualityRating.Medium;
	}
	
	public virtual bool IsHighEndGraphicsDevice()
	{
		return GetDeviceQualityRating() == DeviceQualityRating.High;
	}
	
	public virtual BundleDownloadType GetBundleDownloadType()
	{
		return BundleDownloadType.All;
	}
	
	public virtual void SetupShaderLOD()
	{
		// By default all shaders run at their max LOD setting, unless they've been configured manually.
		Shader.globalMaximumLOD = int.MaxValue;
	}
	
	public virtual bool IsLowMemoryDevice()
	{
		return false;
	}
	
	// The below functions were migrated from iPhoneResolutionType
	
	public bool IsIpadResolution()
	{
		// The main camera's pixel size replaces the screen size when a main camera exists. Only an
		// exact match counts, so a rotated 768x1024 returns false.
		float w = Screen.width;
		float h = Screen.height;
		if (Camera.main != null)
		{
			w = Camera.main.pixelWidth;
			h = Camera.main.pixelHeight;
		}
		
		// 1024x768
		if (w == 1024.0f && h == 768.0f)
		{
			return true;
		}
		return false;
			
	}
	public bool IsRetinaResolution()
	{
		float w = Screen.width;
		float h = Screen.height;
		if (Camera.main != null)
		{
			w = Camera.main.pixelWidth;
			h = Camera.main.pixelHeight;
		}
		
		// iPhone 4S
		// 960x640
		if (w == 960.0f && h == 640.0f)
		{
			return true;
		}
		return false;
			
	}
	
	public bool Is3GSResolution()
	{
		float w = Screen.width;
		float h = Screen.height;
		if (Camera.main != null)
		{
			w = Camera.main.pixelWidth;
			h = Camera.main.pixelHeight;
		}

		// iPhone 3GS
		// 480x320
		if (w == 480.0f && h == 320.0f)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The guess is computed on the first call and cached for the life of this instance.
	/// </summary>
	private bool haveDeterminedPhoneGuess;
	private bool isPhoneBestGuess;
	public bool IsPhoneBestGuess()
	{
		if(!haveDeterminedPhoneGuess)
		{
			isPhoneBestGuess = DeterminePhoneBestGuess();
			haveDeterminedPhoneGuess = true;
		}
		
		return isPhoneBestGuess;
	}
	
	public bool DeterminePhoneBestGuess()
	{
		// Note: This code is hacky. Some PC monitors are over 500 DPI, and some phones will
		// also use the tablet layouts if they have low enough DPI. The tablet layout is being
		// removed in the near future and should then be removed from here as well.
		
		// For now, however, the fallback approach on PC is to use the tablet layout, and the
		// fallback approach on mobile (if we don't have an app available for that platform)
		// is to use the phone layout.
		
		if(Screen.height < 500)
			return true;
		
		// Any screen under 500 pixels high has already returned true. iOS has no further check and
		// falls through to false.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			// Reads the display DPI through JNI, and each using block disposes its Java object.
			using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
			    using(AndroidJavaClass displayMetricsClass = new AndroidJavaClass("android.util.DisplayMetrics"))
				{
					using(AndroidJavaObject displayMetrics = new AndroidJavaObject("android.util.DisplayMetrics"))
					{
						//get context
						using(AndroidJavaObject currentActivity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
						{
							//get window manager
							using(AndroidJavaObject windowManager = currentActivity.Call<AndroidJavaObject>("getWindowManager"))
							{
								//get default display
								using(AndroidJavaObject defaultDisplay = windowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
								{
									//get display metrics
									defaultDisplay.Call("getMetrics", new object[] {displayMetrics});

									float xdpi = displayMetrics.Get<float>("xdpi");
									float ydpi = displayMetrics.Get<float>("ydpi");
									// The smaller DPI gives the larger height in inches.
									float actualdpi = xdpi;
									if (ydpi < xdpi)
										actualdpi = ydpi;
									
									// screen height in inches
									float vs = Screen.height / actualdpi;
									
									// A screen under 4 inches tall counts as a phone. For example,
									// 720 pixels at 320 DPI gives 2.25, a phone, while 1280 at 320
									// gives 4.0, not a phone.
									if (vs < 4) {
										return true;
									}
								}
							}
						}
					}
				}
			}
		}
		
		return false;
	}
}
