/*
 * Runs a NativeX offer wall. It opens a session through the Android plugin, fetches a featured
 * offer over HTTPS, downloads its icon and passes the finished NativeXRewardSlot to
 * FeaturedOfferReceived. It also reports offer clicks, opens the returned redirect URL and credits
 * coins or gems from balance messages. The session ID arrives asynchronously in ReceivedSessionId,
 * which the plugin is told to call on this object by name. When no session is valid,
 * GetFeaturedReward and CheckForAvailableCurrency queue their work in getFeatureOnNewSession or
 * getCurrencyOnSessionOpen for ReceivedSessionId to run. Instance creates the object on first use
 * and starts a loop that renews the session every 180 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;

public class OfferWallNativeX : MonoBehaviour
{
	/// <summary>
	/// Sent with every session request, both from CreateSession and from the renewal loop.
	/// </summary>
	private const string NativeXAppId = "YOUR_NATIVEX_APP_ID";

	private bool sessionValid = false;
	private bool deviceGenuineChecked = false;
	private bool isAlreadyCreatingSession = false;
	private bool isAlreadyLoadingOffer = false;
	private bool isAlreadyCompletingOffer = false;
	private bool getFeatureOnNewSession = false;
	private bool startedFeaturedOfferParsing = false;
	private bool getCurrencyOnSessionOpen = false;
	private bool autoCheckRoutineRunning = false;

	/// <summary>
	/// Empty until the first successful ReceivedSessionId; each JSON request body carries it as
	/// Session.SessionId.
	/// </summary>
	public string sessionID = string.Empty;

	private bool deviceIsGenuine = true;
	/// <summary>
	/// Kept so a listener that subscribes after the offer arrived can still get it through
	/// InvokeFeaturedOfferReceivedIfExists.
	/// </summary>
	private NativeXRewardSlot LastReceivedFeature = null;
	public Action<NativeXRewardSlot> FeaturedOfferReceived;

	private static OfferWallNativeX _Instance;
	public static OfferWallNativeX Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new GameObject().AddComponent<OfferWallNativeX>();
				// CreateNativeXSession receives this object's name as the callback target,
				// together with the method name ReceivedSessionId.
				_Instance.gameObject.name = "NativeXReward";
				// Starts the renewal loop once, when the object is first created.
				_Instance.BeginAutoCheckRoutine();
			}         

			return _Instance;
		}
	}

	private static bool canShowPopupsYet = false;

	private float lastTimeCurrencyReceived = -1;

	private void DidReceiveFeaturedOffer (NativeXRewardSlot slot)
	{      
		LastReceivedFeature = slot;

		if (FeaturedOfferReceived != null)
		{
			FeaturedOfferReceived.Invoke(slot);
		}
	}

	public void InvokeFeaturedOfferReceivedIfExists ()
	{
		if (LastReceivedFeature != null)
		{
			// Re-raises the event with the cached slot for all current subscribers, not only new
			// ones.
			this.DidReceiveFeaturedOffer(LastReceivedFeature);
		}
	}

	// Invoke functions
	public virtual void CheckForAvailableCurrency ()
	{
		// With no valid session this starts a session, and the currency check runs once it opens.
		if (!sessionValid)
		{
			// Set even when a creation is already pending, so that pending session also serves
			// this request.
			getCurrencyOnSessionOpen = true;
			if (!isAlreadyCreatingSession)
				StartCoroutine(CreateSession());
		}
		else
		{
			StartCoroutine(GetAvailableCurrency());
		}
	}

	public virtual void GetFeaturedReward()
	{
		if (isAlreadyLoadingOffer)
		{
			// Android devices may stall during the parsing of the data; a repeated call clears the stalled state.
			if (startedFeaturedOfferParsing)
			{
				startedFeaturedOfferParsing = false;
				isAlreadyLoadingOffer = false;
			}

			return;
		}

		if (!sessionValid)
		{
			if (!isAlreadyCreatingSession)
			{
				// Queuing the fetch and raising the loading flag before the session exists makes
				// further calls return early until the session callback settles them. If a session
				// is already being created, as for a currency check, nothing is queued and this
				// call has no effect.
				getFeatureOnNewSession = true;
				isAlreadyLoadingOffer = true;
				StartCoroutine(CreateSession());
			}
		}
		else
		{
			StartCoroutine(GetFeatureData());
		}
	}

	public void FeaturedOfferClicked (NativeXRewardSlot slot)
	{
		// Only one click report runs at a time; the flag clears in ParseSaveOfferData or on a
		// request error.
		if (isAlreadyCompletingOffer)
		{
			return;
		}

		StartCoroutine(SaveOfferClick(slot));
	}

	private IEnumerator CreateSession ()
	{
		// Set before the one-second wait so calls during it do not start another creation; only
		// ReceivedSessionId clears it.
		isAlreadyCreatingSession = true;
		yield return new WaitForSeconds(1.0f);
		AVAndroidInterface.Advertising.CreateNativeXSession(NativeXAppId, gameObject.name, "ReceivedSessionId");
	}

	private void ReceivedSessionId (string seshId)
	{  
		// On failure the creation flag, and the loading flag of a featured fetch waiting for this
		// session, are cleared, so CheckForAvailableCurrency and GetFeaturedReward can start
		// another session.
		if (string.IsNullOrEmpty(seshId))
		{
			Debug.Log("NativeX Session failed.");
			// getFeatureOnNewSession and getCurrencyOnSessionOpen stay set here, so the next
			// successful session, such as one from the renewal loop, still runs the queued work.
			isAlreadyCreatingSession = false;
			if (getFeatureOnNewSession)
				isAlreadyLoadingOffer = false;
			return;
		}

		sessionID = seshId;
		isAlreadyCreatingSession = false;
		// Both queued actions can run from one successful callback, including the callbacks from
		// the renewal loop, which replace sessionID.
		sessionValid = true;
	
		Debug.Log("NativeX Session created with session number:  " + seshId);

		if (getFeatureOnNewSession)
		{
			getFeatureOnNewSession = false;
			StartCoroutine(GetFeatureData());
		}

		if (getCurrencyOnSessionOpen)
		{
			StartCoroutine(GetAvailableCurrency());
		}
	}

	private IEnumerator GetAvailableCurrency ()
	{
		// Cleared before the wait so a session callback arriving meanwhile does not start a second
		// check. The plugin call returns nothing, and no reply is handled in this coroutine.
		getCurrencyOnSessionOpen = false;

		yield return new WaitForSeconds(0.1f);
		
		Debug.Log("NativeX Getting available currency");
		
		AVAndroidInterface.Advertising.GetAvailableCurrencies(sessionID);
	}

	private IEnumerator GetFeatureData ()
	{
		Debug.Log("NativeX actually geting featured data!");

		// Set here too because the valid-session path of GetFeaturedReward reaches this coroutine
		// without setting it.
		isAlreadyLoadingOffer = true;

		// The body is {"Session":{"SessionId":...}}, encoded as ASCII, with Content-Length set to
		// its byte count.
		var finalData = CreateJSONFeaturedOfferRequest();
		string stringData = finalData.ToString();
		byte[] requestBody = Encoding.ASCII.GetBytes(stringData);

		var wwwForm = new WWWForm();
		var hash = wwwForm.headers;
		hash["Content-Type"] = "application/json";
		hash["Content-Length"] = requestBody.Length;
		
		var wwwRequest = new WWW("https://api.w3i.com/PublicServices/AfppApiRestV1.svc/Offer/Featured/Get", requestBody, hash);
		yield return wwwRequest;
		// On success the loading flag stays set; ParseFeaturedOfferData or LoadTextureForSlot
		// clears it.
		if (string.IsNullOrEmpty(wwwRequest.error))
		{
			ParseFeaturedOfferData(wwwRequest.text);
		}
		else
		{
			AVDebug.Log("Get Feature Request Error: " + wwwRequest.error);
			isAlreadyLoadingOffer = false;
		}
	}

	private IEnumerator SaveOfferClick (NativeXRewardSlot slot)
	{
		isAlreadyCompletingOffer = true;

		var finalData = CreateJSONSaveOfferClickRequest(slot);
		string stringData = finalData.ToString();
		byte[] requestBody = Encoding.ASCII.GetBytes(stringData);

		var wwwForm = new WWWForm();
		var hash = wwwForm.headers;
		hash["Content-Type"] = "application/json";
		hash["Content-Length"] = requestBody.Length;
		
		var wwwRequest = new WWW("https://api.w3i.com/PublicServices/AfppApiRestV1.svc/Device/Offer/Click/Put", requestBody, hash);
		yield return wwwRequest;
		if (string.IsNullOrEmpty(wwwRequest.error))
		{
			ParseSaveOfferData(wwwRequest.text);
		}
		else
		{
			AVDebug.Log("Safe Offer Request Error: " + wwwRequest.error);
			isAlreadyCompletingOffer = false;
		}
	}

	private SimpleJSON.JSONClass CreateJSONCurrencyAcceptedRequest ()
	{
		SimpleJSON.JSONClass sessionObj = new SimpleJSON.JSONClass();
		sessionObj["SessionId"] = sessionID;
		SimpleJSON.JSONClass getCurrencyObj = new SimpleJSON.JSONClass();
		getCurrencyObj["Session"] = sessionObj;
		// BalanceDateTime comes from PlayerPrefs and is an empty string when none was saved.
		getCurrencyObj["BalanceDateTime"] = PlayerPrefs.GetString("NativeXBlananceTime", string.Empty);
		return getCurrencyObj;
	}

	private SimpleJSON.JSONClass CreateJSONFeaturedOfferRequest ()
	{
		SimpleJSON.JSONClass sessionObj = new SimpleJSON.JSONClass();
		sessionObj["SessionId"] = sessionID;
		SimpleJSON.JSONClass featuredObj = new SimpleJSON.JSONClass();
		featuredObj["Session"] = sessionObj;
		return featuredObj;
	}

	private SimpleJSON.JSONClass CreateJSONSaveOfferClickRequest (NativeXRewardSlot slot)
	{
		SimpleJSON.JSONClass sesionObj = new SimpleJSON.JSONClass();
		sesionObj["SessionId"] = sessionID;
		SimpleJSON.JSONClass saveOfferObj = new SimpleJSON.JSONClass();
		saveOfferObj["Session"] = sesionObj;
		// The offer ID goes out as a number and only the first currency's Id is sent; with no
		// currencies that field is left out.
		saveOfferObj["OfferId"].AsInt = slot.Id;
		if (slot.Currencies.Count > 0)
		{
			saveOfferObj["PublisherCurrencyId"] = slot.Currencies[0].Id;
		}
		return saveOfferObj;
	}

	private void ParseFeaturedOfferData (string offerData)
	{        
		// Marks the stage at which a repeated GetFeaturedReward call may reset a stalled load.
		startedFeaturedOfferParsing = true;

		try
		{
			SimpleJSON.JSONNode offerResponse = SimpleJSON.JSON.Parse(offerData);

			SimpleJSON.JSONNode offerFull = offerResponse["OfferFull"];
			
			NativeXRewardSlot offer = new NativeXRewardSlot();

			offer.MessageBoxTitle = offerResponse["MessageBoxTitle"];
			offer.MessageBoxDescription = offerResponse["MessageBoxDescription"];

			offer.Id = offerFull["Id"].AsInt;
			offer.DisplayName = offerFull["DisplayName"];
			offer.SmallIconUrl = offerFull["SmallIconUrl"];
			offer.PurchasePrice = offerFull["PurchasePrice"];
			offer.PublisherPayoutAmount = offerFull["PublisherPayoutAmount"].AsInt;
			offer.SaveOfferClickUrl = offerFull["SaveOfferClickUrl"];
			
			// Any exception from the parse, the field reads or this cast is caught below, which
			// clears both loading flags and drops the offer.
			var offerCurrencies = (SimpleJSON.JSONArray)offerFull["Currencies"];
			
			for (int i=0; i < offerCurrencies.Count; i++)
			{
				var data = new NativeXRewardSlot.CurrencyInfo();
				SimpleJSON.JSONNode offerCurrency = offerCurrencies[i];
				data.Id = offerCurrency["Id"];
				data.ExternalCurrencyId = offerCurrency["ExternalCurrencyId"];
				data.DisplayName = offerCurrency["DisplayName"];

				// The payout is read as a float and truncated toward zero, so 12.9 becomes 12.
				float temp = offerCurrency["DevicePayoutAmount"].AsFloat;
				data.DevicePayoutAmount = (int)temp;
				data.IsDefault = offerCurrency["IsDefault"].AsBool;

				offer.Currencies.Add(data);
			}

			Debug.Log("NativeX Featured Offer response: \n<MessageBoxTitle : " +  offer.MessageBoxTitle + "> " +
			          "\n<MessageBoxDescription : " +  offer.MessageBoxDescription + "> " +
			          "\n<DisplayName : " + offer.DisplayName + "> " +
			          "\n<PublisherPayoutAmount : " + offer.PublisherPayoutAmount + "> " +
			          "\n<PurchasePrice : " + offer.PurchasePrice + "> " +
			          "\n<SmallIconUrl : " + offer.SmallIconUrl + ">");

			// The offer reaches subscribers only after its icon loads, and the loading flag stays
			// set until then.
			StartCoroutine(LoadTextureForSlot(offer));
		}
		catch (Exception)
		{
			Debug.Log("failed parsing data: " + offerData);
			isAlreadyLoadingOffer = false;
			startedFeaturedOfferParsing = false;
		}
	}

	private void ReceivedBalanceData(string redeemData)
	{
		// Expects "amount##name", e.g. "150.0##Coins": the amount parses as 150 and the lowercased
		// name "coins" selects the coin branch. Any other number of parts does nothing, not even
		// the menu refresh.
		string[] split = redeemData.Split(new string[] { "##" }, StringSplitOptions.None);

		if (split.Length == 2)
		{
			int amount = 0;

			float dblAmount = 0.0f;
			try
			{
				dblAmount = float.Parse(split[0], System.Globalization.CultureInfo.InvariantCulture);

				// The cast truncates, so "2.7" awards 2.
				amount = (int)dblAmount;
			}
			catch (UnityException)
			{
				try
				{
					amount = (int)int.Parse(split[0]);
				}
				catch (UnityException)
				{
				}
			}

			string name = split[1].ToLower();
            Debug.Log("NativeX awarding currency: " + name + ". Amount: " + amount);

			// Prefix match after lowercasing, so "Coins" and "coin_bonus" both count as coins.
			if (name.StartsWith("coin"))
			{
                Debug.Log("NativeX awarding COINS");

				PlayerData.Coins += amount;
				// The spendable total is reset to the new balance after each award.
				GameData.CoinsToSpend = PlayerData.Coins;
                AVMsgBox.Show("Game Download Reward", "You earned " + amount + " Coins!");
			}
			else if (name.StartsWith("gem"))
			{
                Debug.Log("NativeX awarding GEMS");

				PlayerData.Gems += amount;
				GameData.GemsToSpend = PlayerData.Gems;
               

				// Singular text only for an amount of exactly 1.
				string gems = (amount == 1) ? " Gem!" : " Gems!";
				AVMsgBox.Show("Game Download Reward", "You earned " + amount + gems);
			}
			else
			{
                Debug.Log("NativeX no match for name " + name + ". Raw string: " + redeemData);
			}

			// Runs for every two-part message, including one whose name matched no currency.
			NMenuManager.Manager.UpdateMenuCoinDisplay();
		}
	}

	private void ParseSaveOfferData (string offerData)
	{        
		try
		{
			SimpleJSON.JSONNode response = SimpleJSON.JSON.Parse(offerData);
			SimpleJSON.JSONArray messages = (SimpleJSON.JSONArray)response["Messages"];
			string redirectUrl = (string)response["RedirectUrl"];
			string tapjoyOfferUrlScheme = (string)response["VideoUrl"];
			string actionUrl = (string)response["ActionUrl"];
			SimpleJSON.JSONArray log = (SimpleJSON.JSONArray)response["Log"];
           

			for (int i = 0; i < log.Count; i++)
			{
				Debug.Log("NativeX SaveOfferData Log: " + log[i]);
			}

			Debug.Log("NativeX Featured Offer response: \n<messages : " + messages.Count + "> " + 
			          "\n<redirectUrl : " + redirectUrl + "> " + 
			          "\n<videoUrl : " + tapjoyOfferUrlScheme + "> " + 
			          "\n<actionUrl : " + actionUrl + ">");

			// A non-empty Messages array means the offer is refused; one box is shown per message.
			if (messages.Count != 0)
			{
				for (int i = 0; i < messages.Count; i++)
				{
					Debug.Log("NativeX SaveOfferData Message " + i + ": " + messages[i]);

                    AVMsgBox.Show("Unavailable", "The requested offer is no longer available");			    
				}
			}
			else
			{			    
				// Marking the session invalid makes the GetFeaturedReward call below create a new
				// session and fetch the next featured offer once it opens, unless a featured load
				// is already pending.
				sessionValid = false;
				Application.OpenURL(redirectUrl);

				// Pre-load new offer
				GetFeaturedReward();
			}			

			isAlreadyCompletingOffer = false;
		}
		catch (Exception)
		{
			Debug.Log("failed parsing data: " + offerData);
			isAlreadyCompletingOffer = false;
		}
	}

	private IEnumerator LoadTextureForSlot (NativeXRewardSlot slot)
	{      
		// Download image that is located at the URL that was given to us by the NativeX server.
		if (string.IsNullOrEmpty(slot.SmallIconUrl) == false)
		{
			WWW imageDownload = new WWW(slot.SmallIconUrl);
			yield return imageDownload;            

			if (imageDownload.error != null)
			{
				Debug.LogError("Featured Reward: Image Download error: " + imageDownload.error);
				isAlreadyLoadingOffer = false;
				startedFeaturedOfferParsing = false;
			}
			else
			{
				// LoadImageIntoTexture resizes this empty texture to the downloaded image, so the
				// zero size is only a starting value.
				Texture2D texture = new Texture2D(0, 0, TextureFormat.ARGB32, false);

				imageDownload.LoadImageIntoTexture(texture);     
				
				slot.SmallIconTexture = texture;
				// Subscribers run before the flags clear, so a GetFeaturedReward call from a
				// handler still sees the load as pending and only resets the flags.
				DidReceiveFeaturedOffer(slot);

				isAlreadyLoadingOffer = false;
				startedFeaturedOfferParsing = false;
			}
		}
		else
		{
			isAlreadyLoadingOffer = false;
			startedFeaturedOfferParsing = false;
			Debug.LogError("Featured Reward: Slot SmallIconUrl is empty or null");
		}

		// Every path ends with both flags cleared.
		isAlreadyLoadingOffer = false;
		startedFeaturedOfferParsing = false;
	}

	static string GetString (byte[] bytes)
	{
		// Reinterprets each pair of bytes as one UTF-16 char, so 6 bytes give 3 chars. An odd
		// count makes BlockCopy throw, since the char array holds one byte fewer than the source.
		char[] chars = new char[bytes.Length/sizeof(char)];
		System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
		return new string(chars);
	}

	private void OnApplicationPause (bool pauseState)
	{     
		// Only a resume, with pauseState false, does anything.
		if (!pauseState)
		{       
			Debug.Log("NativeX resuming. Session valid? " + sessionValid);

			if (!sessionValid)
			{
				// The currency check is queued for the session created after the 20-second wait.
				getCurrencyOnSessionOpen = true;
				StartCoroutine(DelayedCreateSession()); 
			}
			else
			{
				// Check for currency each resume
				CheckForAvailableCurrency();
			}
		}
	}

	// Done delayed for restores
	private IEnumerator DelayedCreateSession ()
	{
		yield return new WaitForSeconds(20.0f);
        StartCoroutine(CreateSession());
	}

	public void BeginAutoCheckRoutine ()
	{      
		// Guards against a second loop; the flag is never cleared, so the loop starts once per
		// object.
		if (autoCheckRoutineRunning)
		{
			return;
		}

		autoCheckRoutineRunning = true;
		StartCoroutine(AutoRefreshSession());
	}

	private IEnumerator AutoRefreshSession ()
	{
		// 3 minute session validity.
		yield return new WaitForSeconds(180.0f);            
		// Goes straight to the plugin without checking or setting isAlreadyCreatingSession; the
		// reply still lands in ReceivedSessionId and replaces sessionID.
		AVAndroidInterface.Advertising.CreateNativeXSession(NativeXAppId, gameObject.name, "ReceivedSessionId");
		// Each cycle starts a fresh coroutine, so renewal repeats every 180 seconds for as long as
		// this object is active.
		StartCoroutine(AutoRefreshSession());
	}
}
