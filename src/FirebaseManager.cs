/*
 * Stands in for a game server by answering client protocol messages with Firebase database reads
 * and writes, made through Android Java bridge objects. A login outcome reaches LoginCallback as a
 * string, gets queued as a callback object, and is run by the next Update, so the login events
 * fire from Unity's frame loop. SendPacket looks up a handler coroutine by the message's protocol
 * ID, starts it, and returns a FirebaseResult that the caller polls until the handler calls
 * Complete. Most handlers upload every local data section to the user's node and reply with err 0.
 * The login, load, friend and social-login handlers instead poll the Java database once per frame
 * for a load result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ProtoBuf;

public class FirebaseManager : XCSingletonSeamless<FirebaseManager> 
{
	public delegate void LoginSuccessEvent ();
	public delegate void LoginFailedEvent(string error);
	/// <summary>
	/// Handlers run as coroutines and report their reply by completing the FirebaseResult passed
	/// in, since a coroutine cannot return a value.
	/// </summary>
	public delegate IEnumerator PacketHandler ( IExtensible message, FirebaseResult result );
	
	/// <summary>
	/// Set to true only in RunLoginSuccessEvent and set back to false by Logout; a failed login
	/// leaves it unchanged.
	/// </summary>
	private bool m_isLoggendIn = false;
	public bool IsLoggedIn
	{
		get{ return m_isLoggendIn; }
	}
	public event LoginSuccessEvent loginSuccessEvent;
	/// <summary>
	/// Marks the user as logged in and fires the listeners, then clears both the success and
	/// failure subscriptions. Each subscriber therefore runs at most once per login attempt and has
	/// to subscribe again for the next one.
	/// </summary>
	public void RunLoginSuccessEvent()
	{
		m_isLoggendIn = true;

		if ( null != loginSuccessEvent )
		{
			loginSuccessEvent ();
		}
		loginSuccessEvent = null;
		loginFailedEvent = null;
	}
	public event LoginFailedEvent loginFailedEvent;
	/// <summary>
	/// The failure path clears both events too, so listeners of either kind are dropped after a
	/// single outcome.
	/// </summary>
	public void RunLoginFailedEvent ( string error )
	{
		if ( null != loginFailedEvent )
		{
			loginFailedEvent ( error );
		}
		loginSuccessEvent = null;
		loginFailedEvent = null;
	}
	
	/// <summary>
	/// Queued work that Update runs once. IsComplete marks the entries that Update removes
	/// afterwards.
	/// </summary>
	public class CallbackFunction
	{
		public bool IsComplete;

		public CallbackFunction () 
		{
			IsComplete = false;
		}
		public virtual void Runcallback ()
		{
			IsComplete = true;
		}
	}
	/// <summary>
	/// Defers RunLoginSuccessEvent to the next Update instead of running it inside LoginCallback.
	/// </summary>
	public class CF_LoginSuccess : CallbackFunction
	{
		public CF_LoginSuccess ()
		{

		}

		public override void Runcallback ()
		{
			// Reaches the manager through the singleton, because a nested class instance holds no
			// reference to an enclosing FirebaseManager.
			XCSingleton<FirebaseManager>.instance.RunLoginSuccessEvent ();
			IsComplete = true;
		}
	}
	public class CF_LoginFailed : CallbackFunction
	{
		/// <summary>
		/// Holds the raw result string that LoginCallback received when it was anything other than
		/// the success code.
		/// </summary>
		public string Error;

		public CF_LoginFailed ( string err )
		{
			Error = err;
		}

		public override void Runcallback ()
		{
			XCSingleton<FirebaseManager>.instance.RunLoginFailedEvent ( Error );
			IsComplete = true;
		}
	}
	/// <summary>
	/// Filled by LoginCallback and drained by Update.
	/// </summary>
	private List<CallbackFunction> m_callbackFunctionList = new List<CallbackFunction>();

	private AndroidJavaObject m_firebaseUnityManager = null;
	private AndroidJavaObject m_firebaseUnityAuth = null;
	private AndroidJavaObject m_firebaseUnityDatabase = null;
	/// <summary>
	/// Fetched after the first successful sign-in and kept synced; later sign-ins reuse the same
	/// reference.
	/// </summary>
	private AndroidJavaObject m_firebaseUnityMyDatabase = null;
	/// <summary>
	/// Null until a sign-in succeeds, and set to empty by Logout. It names the per-user node
	/// "user_&lt;uid&gt;" and the session node "session_&lt;uid&gt;".
	/// </summary>
	private string m_firebaseUserUID = null;

	public string FirebaseUserUID
	{
		get{ return m_firebaseUserUID; }
	}

	/// <summary>
	/// Creates the Java auth and database bridges, then builds the handler table. Registering
	/// handlers asks NetworkManager for message IDs, so that singleton must already be reachable at
	/// this point.
	/// </summary>
	protected override void Awake () {
		base.Awake ();
		m_firebaseUnityAuth = new AndroidJavaObject ( "com.magneticpuzzle.firebase.FirebaseUnityAuth" );
		m_firebaseUnityDatabase = new AndroidJavaObject ( "com.magneticpuzzle.firebase.FirebaseUnityDatabase" );
        InitHandler();
	}

    public void Login (string accessToken)
    {
    }

	/// <summary>
	/// Only the exact string "SUC_SIGN_IN" counts as success; any other value is passed on as the
	/// error text. On success it reads the UID, points the Java side's per-user database at
	/// "user_&lt;uid&gt;", connects NetworkManager and then queues the success callback.
	/// </summary>
	public void LoginCallback(string result)
	{
		if(result == "SUC_SIGN_IN")
		{
			m_firebaseUserUID = m_firebaseUnityAuth.Call<string>( "GetFirebaseUserUID" );
			m_firebaseUnityDatabase.Call ("SetMyDatabase", "user_" + m_firebaseUserUID );
			// This guard stops a second sign-in from replacing the reference that is already
			// synced.
			if ( null == m_firebaseUnityMyDatabase )
			{
			    m_firebaseUnityMyDatabase = m_firebaseUnityDatabase.Call<AndroidJavaObject>( "getMyDatabase" );
			    m_firebaseUnityMyDatabase.Call ( "keepSynced", true );
			}
			// Connect is called before the success callback is queued, so success listeners run
			// only after the connection has been started.
			XCSingleton<NetworkManager>.instance.Connect ();

			m_callbackFunctionList.Add ( new CF_LoginSuccess () );
		}
		else
		{
			m_callbackFunctionList.Add ( new CF_LoginFailed (result) );
		}
	}

	/// <summary>
	/// Clears the local login state and signs out of the Java auth bridge. Listeners still
	/// registered on the login events stay in place.
	/// </summary>
	public void Logout ()
	{
		m_isLoggendIn = false;
		XCSingleton<NetworkManager>.instance.Disconnect ();
		m_firebaseUserUID = string.Empty;
		m_firebaseUnityAuth.Call("logout");
	}
	
	/// <summary>
	/// OAuth web client ID passed to GoogleSignInManager for both automatic and interactive
	/// sign-in.
	/// </summary>
	private string defaultWebClientId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com";

	/// <summary>
	/// The callbacks are added to GoogleSignInManager's events rather than replacing what is there,
	/// so each call adds another subscription.
	/// </summary>
	public void AutoLoginGoogle ( GoogleSignInManager.GoogleSignInResultSuccess successCallback, GoogleSignInManager.GoogleSignInResultFailed failedCallback )
	{
		GoogleSignInManager.instance.googleSignInResultSuccess += successCallback;
		GoogleSignInManager.instance.googleSignInResultFailed += failedCallback;

		GoogleSignInManager.instance.AutoLogin(m_firebaseUnityAuth, defaultWebClientId);
	}
	
	public void LoginGoogle ( GoogleSignInManager.GoogleSignInResultSuccess successCallback, GoogleSignInManager.GoogleSignInResultFailed failedCallback )
	{
		GoogleSignInManager.instance.googleSignInResultSuccess += successCallback;
		GoogleSignInManager.instance.googleSignInResultFailed += failedCallback;

		GoogleSignInManager.instance.Login(m_firebaseUnityAuth, defaultWebClientId);
	}
	
	/// <summary>
	/// A null callback is skipped, so sign-out can run without a listener.
	/// </summary>
	public void LogoutGoogle ( GoogleSignInManager.GoogleSignoutResult resultCallback )
	{
		if ( null != resultCallback )
			GoogleSignInManager.instance.googleSignOutResult += resultCallback;
		GoogleSignInManager.instance.Logout(m_firebaseUnityAuth);
	}

    /// <summary>
    /// Passes this GameObject's name and the method name "LoginCallback" to the Java auth bridge;
    /// the Java side uses them to deliver the sign-in result string.
    /// </summary>
    public void LoginWithGoogle ( string accessToken )
    {
        m_firebaseUnityAuth.Call ( "loginWithGoogleAccessToken", accessToken, gameObject.name, "LoginCallback" );
    }

	/// <summary>
	/// Runs each pending callback once, then removes the completed ones after the loop has
	/// finished. Removing entries during the indexed loop would shift later entries past the index.
	/// </summary>
	void Update ()
	{
		bool removeComplete = false;

		for ( int i = 0; i < m_callbackFunctionList.Count; i++ ) 
		{
			if ( null == m_callbackFunctionList[i] )
				continue;

			if ( false == m_callbackFunctionList[i].IsComplete )
			{
				m_callbackFunctionList[i].Runcallback ();
				removeComplete = true;
			}
		}
		if ( removeComplete )
		{
			m_callbackFunctionList.RemoveAll (x => x.IsComplete);
		}
	}

	/// <summary>
	/// Maps protocol message IDs to handler coroutines. Dictionary.Add throws on a repeated ID, so
	/// each message type can register only once.
	/// </summary>
	private Dictionary<uint, PacketHandler> ID_HANDLER_TABLE = new Dictionary<uint, PacketHandler>();
	/// <summary>
	/// Keys are the c2s request types; each handler replies with the s2c type of the same name.
	/// </summary>
	private void InitHandler()
	{
		AddPacketHandler(typeof(c2s.Login), ReceivedLogin);
		AddPacketHandler(typeof(c2s.Load), ReceivedLoad);
		AddPacketHandler(typeof(c2s.LoadFriends), ReceivedLoadFriends);
		AddPacketHandler(typeof(c2s.SocialLogin), ReceivedSocialLogin);
		AddPacketHandler(typeof(c2s.StageLog), ReceivedStageLog);
		AddPacketHandler(typeof(c2s.StageStart), ReceivedStageStart);
		AddPacketHandler(typeof(c2s.StageClear), ReceivedStageClear);
		AddPacketHandler(typeof(c2s.StageFail), ReceivedStageFail);
		AddPacketHandler(typeof(c2s.StageAllReset), ReceivedStageAllReset);
		AddPacketHandler(typeof(c2s.BoosterBuy), ReceivedBoosterBuy);
		AddPacketHandler(typeof(c2s.BoosterUse), ReceivedBoosterUse);
		AddPacketHandler(typeof(c2s.StarBoxReceive), ReceivedStarBoxReceive);
		AddPacketHandler(typeof(c2s.TreasureOpen), ReceivedTreasureOpen);
		AddPacketHandler(typeof(c2s.CashBuy), ReceivedCashBuy);
		AddPacketHandler(typeof(c2s.GoldBuy), ReceivedGoldBuy);
		AddPacketHandler(typeof(c2s.PortOpen), ReceivedPortOpen);
		AddPacketHandler(typeof(c2s.CharacterEquip), ReceivedCharacterEquip);
		AddPacketHandler(typeof(c2s.CharacterLevelUp), ReceivedCharacterLevelUp);
		AddPacketHandler(typeof(c2s.CharacterConvert), ReceivedCharacterConvert);
		AddPacketHandler(typeof(c2s.RegisterPushId), ReceivedRegisterPushId);
		AddPacketHandler(typeof(c2s.RegisterCountryCode), ReceivedRegisterCountryCode);
	}
	private void AddPacketHandler(Type type, PacketHandler handler)
	{
		uint id = XCSingleton<NetworkManager>.instance.ProtocolManager.GetMessageID(type);
		ID_HANDLER_TABLE.Add(id, handler);
	}

	/// <summary>
	/// Builds the login reply from the session record "session_&lt;uid&gt;" in the main database.
	/// The reply starts as err 0 carrying the locally saved session key. One of four cases then
	/// applies: no record exists (a new key is created and stored), the database is invalid (err
	/// 1), SessionManager is not initialized (a new key is stored whatever the record holds), or
	/// the stored key is compared with the local keys.
	/// </summary>
	private IEnumerator ReceivedLogin(IExtensible msg, FirebaseResult result)
	{
		s2c.Login response = new s2c.Login();

		response.err = 0;
		response.session = new s2c.SessionInfo ();
		response.session.expire = 0;
		response.session.session_key = SessionManager.instance.SessionKey;

		// The Java call returns a request ID straight away; the data itself is collected later
		// through PopLoadDataResult.
		int uid = m_firebaseUnityDatabase.Call<int>("LoadDataFromMainDatabase", "session_" + m_firebaseUserUID);

		string loadData = null;
		// Waits a frame and then polls, once per frame; a null or empty pop means the result is
		// not ready yet. The loop has no timeout, so the coroutine waits for as long as the Java
		// side takes to produce a result.
		while(true)
		{
			yield return new WaitForEndOfFrame();

			loadData = m_firebaseUnityDatabase.Call<string> ( "PopLoadDataResult", uid );

			if ( false == string.IsNullOrEmpty(loadData) )
				break;
		}
		if ( loadData == "ERR_DATA_IS_NULL" )
		{
			Debug.Log ( "login load data : " + loadData );

			// Guid.NewGuid supplies the fresh key, which is written as the JSON {"session_key" :
			// "<key>"}.
			string newSessionKey = Guid.NewGuid().ToString();
			string saveData = "{\"session_key\" : \"" + newSessionKey + "\"}";
			
			response.session.session_key = newSessionKey;
			
			m_firebaseUnityDatabase.Call("UpdateChildrenToMainDatabase", saveData, "session_" + m_firebaseUserUID);
		}
		else if ( loadData == "ERR_DATABASE_IS_NOT_VALID" )
		{
			Debug.Log ( "login load data : " + loadData );

			response.err = 1;
			response.session.session_key = "ERR_DATABASE_IS_NOT_VALID";
		}
		else if ( false == SessionManager.isInitialized )
		{
			Debug.Log ( "login load data : " + loadData + " is session initialized : " + SessionManager.isInitialized );

			string newSessionKey = Guid.NewGuid().ToString();
			string saveData = "{\"session_key\" : \"" + newSessionKey + "\"}";
			
			response.err = 0;
			response.session.session_key = newSessionKey;
			
			m_firebaseUnityDatabase.Call("UpdateChildrenToMainDatabase", saveData, "session_" + m_firebaseUserUID);
		}
		else
		{
			Debug.Log ( "login load data : " + loadData + " is session initialized : " + SessionManager.isInitialized );

			Hashtable hash = JsonManager.ReadJsonString(loadData);
			if ( null != hash )
			{
				string loadedSessionKey = hash["session_key"] as string;

				Debug.Log ( "Saved Session Key : " + SessionManager.instance.SessionKey + " Cached Session Key : " + SessionManager.instance.CachedSessionKey + " Loaded Session Key : " + loadedSessionKey );

				// Example with local key A and cached key B: a stored A gives reply A; a stored B
				// also gives reply A, because the cached key is swapped for the current one; a
				// stored C gives err 100 and reply C.
				if ( SessionManager.instance.SessionKey != loadedSessionKey && SessionManager.instance.CachedSessionKey != loadedSessionKey )
				{
					response.err = 100;

					Debug.Log ( "session is expired : " + SessionManager.instance.SessionKey + " sessionKey : " + loadedSessionKey );
				}
				else if ( SessionManager.instance.CachedSessionKey == loadedSessionKey )
				{
					loadedSessionKey = SessionManager.instance.SessionKey;
				}
				response.session.session_key = loadedSessionKey;
			}
			else
			{
				// If the stored JSON cannot be parsed, the reply keeps err 0 and the local session
				// key.
				Debug.LogError ( "login : hash failed!" );
			}
		}

		result.Complete( response );
	}

	/// <summary>
	/// Reads the per-user node. When no data exists, a default UserData is saved under "info" and
	/// its values are returned, with an empty country code and push ID. An invalid database gives
	/// err 1. Any other result is converted by LoadFromJson.
	/// </summary>
	private IEnumerator ReceivedLoad(IExtensible msg, FirebaseResult result)
	{
		// The result is parsed for the info, boosters, characters and stage sections together,
		// which is why this request reads the node with an empty path.
		int uid = m_firebaseUnityDatabase.Call<int>("LoadDataFromMyDatabase", string.Empty);
		
		string loadData = null;
		while(true)
		{
			yield return new WaitForEndOfFrame();

			loadData = m_firebaseUnityDatabase.Call<string> ( "PopLoadDataResult", uid );

			if ( false == string.IsNullOrEmpty(loadData) )
				break;
		}
		
		s2c.Load response = new s2c.Load();
		response.err = 0;
		
		if ( loadData == "ERR_DATA_IS_NULL" )
		{
			UserData userData = new UserData ();

			string saveData = userData.WriteToJson ();
			m_firebaseUnityDatabase.Call("UpdateChildrenToMyDatabase", saveData, "info");

			response.info = new s2c.UserInfo();
			response.info.card_mileage = userData.CardMileage;
            response.info.country_code = string.Empty;
			response.info.equipped_card = userData.EquippedCard;
			response.info.essence = userData.Essence;
			response.info.gold = userData.Gold;
			response.info.heart = userData.Heart;
			response.info.last_heart_update_time = userData.LastHeartUpdateTime;
			response.info.last_treasure_open_time = userData.LastTreasureTime;
            response.info.push_id = string.Empty;
		}
		else if ( loadData == "ERR_DATABASE_IS_NOT_VALID" )
		{
			response.err = 1;
		}
		else
		{
			response = LoadFromJson ( loadData );
		}

        // Writes {"user_id" : "<firebase uid>"} under the social user ID in the main database.
        // ReceivedLoadFriends reads this entry to turn a friend's username into "user_<uid>".
        if ( false == string.IsNullOrEmpty ( XCSingleton<SocialManager>.instance.UserID ) )
        {
            m_firebaseUnityDatabase.Call ( "UpdateChildrenToMainDatabase", "{\"user_id\" : \"" + m_firebaseUserUID + "\"}", XCSingleton<SocialManager>.instance.UserID );
        }

		result.Complete( response );
	}

	/// <summary>
	/// Works in two phases: first each friend username is resolved to a "user_&lt;uid&gt;" node
	/// through the social-ID mapping, then each node's equipped card and stage clear list are read.
	/// Friends with no mapping or no readable data are left out of the reply, which is always sent
	/// with err 0.
	/// </summary>
	private IEnumerator ReceivedLoadFriends( IExtensible msg, FirebaseResult result )
	{
		s2c.LoadFriends response = new s2c.LoadFriends ();
		
		c2s.LoadFriends packet = msg as c2s.LoadFriends;

		Dictionary<string, string> friendIDList = new Dictionary<string, string>();
		for ( int i = 0; i < packet.friend_usernames.Count; i++ )
		{
			int id = m_firebaseUnityDatabase.Call<int>("LoadDataFromMainDatabase", packet.friend_usernames[i]);

            // Unlike the login and load polls, this loop checks before waiting, so a result that
            // is already available costs no frame.
            while(true)
            {
				string loadData = m_firebaseUnityDatabase.Call<string> ( "PopLoadDataResult", id );

				if ( false == string.IsNullOrEmpty(loadData) )
                {
					if ( loadData != "ERR_DATA_IS_NULL" && loadData != "ERR_DATABASE_IS_NOT_VALID" )
					{
						Hashtable hash = JsonManager.ReadJsonString(loadData);
						if ( null != hash && null != hash["user_id"] )
						{
							// A username that appears twice in the request makes Add throw on the
							// second occurrence.
							friendIDList.Add(packet.friend_usernames[i], "user_" + hash["user_id"]);
						}
					}
					break;
                }

				yield return new WaitForEndOfFrame();
            }
		}

		foreach(KeyValuePair<string, string> friendIDList_Value in friendIDList)
		{
			// Stays 0 when the friend's info node is missing or cannot be parsed.
			int equippedCard = 0;

			{
				int id = m_firebaseUnityDatabase.Call<int>("LoadDataFromMainDatabase", friendIDList_Value.Value + "/info");
				
				while(true)
				{
					string loadData = m_firebaseUnityDatabase.Call<string> ( "PopLoadDataResult", id );

					if ( false == string.IsNullOrEmpty(loadData) )
					{
						if ( loadData != "ERR_DATA_IS_NULL" && loadData != "ERR_DATABASE_IS_NOT_VALID" )
						{
							Hashtable hash = JsonManager.ReadJsonString(loadData);
							if ( null != hash )
							{
								// A missing "equipped_card" key yields null, which Convert.ToInt32
								// turns into 0.
								equippedCard = Convert.ToInt32(hash["equipped_card"]);
							}
						}
						break;
					}

					yield return new WaitForEndOfFrame();
				}
			}

			{
				int id = m_firebaseUnityDatabase.Call<int>("LoadDataFromMainDatabase", friendIDList_Value.Value + "/stage/stage_clear_info");
				
				while(true)
				{
					string loadData = m_firebaseUnityDatabase.Call<string> ( "PopLoadDataResult", id );

					if ( false == string.IsNullOrEmpty(loadData) )
					{
						if ( loadData != "ERR_DATA_IS_NULL" && loadData != "ERR_DATABASE_IS_NOT_VALID" )
						{
							Hashtable hash = JsonManager.ReadJsonString(loadData);
							if ( null != hash )
							{
								s2c.FriendInfo info = new s2c.FriendInfo();
								info.username = friendIDList_Value.Key;
								info.equipped_card = equippedCard;

								// Each entry of the clear map is itself a table holding
								// stage_internal_name, play_count, score and star. Entries whose
								// internal name is not in the local stage data are skipped.
								foreach ( DictionaryEntry entry in hash )
								{
									Hashtable h = entry.Value as Hashtable;

									s2c.StageClearInfo stage = new s2c.StageClearInfo();

                                    GameStageData gsd = DataManager.instance.GameStage.GetStageData(Convert.ToString(h[ "stage_internal_name" ]));
                                    if ( null != gsd )
                                    {
                                        stage.stage_id = gsd.ID;
                                    }
                                    else
                                    {
                                        continue;
                                    }
									stage.play_count = Convert.ToInt32(h["play_count"]);
									stage.score = Convert.ToInt32(h["score"]);
									stage.star = Convert.ToInt32(h["star"]);

									info.stage.Add(stage);
								}

								// A friend is added only when the stage clear data loads, even if
								// the info node was read successfully.
								response.friends.Add(info);
							}
						}
						break;
					}
					
					yield return new WaitForEndOfFrame();
				}
			}
		}
		
		response.err = 0;
		result.Complete( response );
	}

	/// <summary>
	/// Checks whether the account already has cloud data. State 1 means none existed, so all four
	/// local data sections and the social mapping are uploaded. State 2 means data exists and
	/// nothing is written. An invalid database gives err 1.
	/// </summary>
	private IEnumerator ReceivedSocialLogin( IExtensible msg, FirebaseResult result )
	{
		int uid = m_firebaseUnityDatabase.Call<int>("LoadDataFromMyDatabase", string.Empty);
		
		string loadData = null;
		while(true)
		{
			yield return new WaitForEndOfFrame();

			loadData = m_firebaseUnityDatabase.Call<string> ( "PopLoadDataResult", uid );

			if ( false == string.IsNullOrEmpty(loadData) )
				break;
		}
		
		s2c.SocialLogin response = new s2c.SocialLogin();
		response.err = 0;
		
		if ( loadData == "ERR_DATA_IS_NULL" )
		{
			SaveUserData();
			SaveCharacterData();
			SaveBoosterData();
			SaveStageData();

            if ( false == string.IsNullOrEmpty ( XCSingleton<SocialManager>.instance.UserID ) )
            {
                m_firebaseUnityDatabase.Call ( "UpdateChildrenToMainDatabase", "{\"user_id\" : \"" + m_firebaseUserUID + "\"}", XCSingleton<SocialManager>.instance.UserID );
            }

            response.state = 1;
		}
		else if ( loadData == "ERR_DATABASE_IS_NOT_VALID" )
		{
			response.err = 1;
		}
		else
		{
			response.state = 2;
		}
		
		result.Complete( response );
	}

	private IEnumerator ReceivedStageLog( IExtensible msg, FirebaseResult result )
	{
		// NONE
		yield return null;
	}

	/// <summary>
	/// Like the save-style handlers that follow it, this uploads all four local data sections and
	/// replies with err 0 without reading the request message.
	/// </summary>
	private IEnumerator ReceivedStageStart( IExtensible msg, FirebaseResult result )
	{
		// Waiting one frame means Complete runs after SendPacket has already returned the result
		// object to the caller.
		yield return null;

		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.StageStart response = new s2c.StageStart();
		response.err = 0;

		result.Complete(response);
	}
	
	private IEnumerator ReceivedStageClear( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.StageClear response = new s2c.StageClear();
		response.err = 0;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedStageFail( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.StageFail response = new s2c.StageFail();
		response.err = 0;
		
		result.Complete(response);
	}

	private IEnumerator ReceivedStageAllReset( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.StageAllReset response = new s2c.StageAllReset();
		response.err = 0;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedBoosterBuy( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.BoosterBuy response = new s2c.BoosterBuy();
		response.err = 0;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedBoosterUse( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.BoosterUse response = new s2c.BoosterUse();
		response.err = 0;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedStarBoxReceive( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.StarBoxReceive response = new s2c.StarBoxReceive();
		response.err = 0;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedTreasureOpen( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.TreasureOpen response = new s2c.TreasureOpen();
		response.err = 0;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedCashBuy( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.CashBuy response = new s2c.CashBuy();
		response.err = 0;
		// The total is read from local UserData after the save and cast to int for the reply.
		response.cash_total = (int)XCSingleton<UserDataManager>.instance.UserData.Essence;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedGoldBuy( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.GoldBuy response = new s2c.GoldBuy();
		response.err = 0;
		response.cash_total = (int)XCSingleton<UserDataManager>.instance.UserData.Essence;
		// Both totals come from local UserData after the save, cast to int.
		response.gold_total = (int)XCSingleton<UserDataManager>.instance.UserData.Gold;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedPortOpen( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.PortOpen response = new s2c.PortOpen();
		response.err = 0;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedCharacterEquip( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.CharacterEquip response = new s2c.CharacterEquip();
		response.err = 0;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedCharacterLevelUp( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.CharacterLevelUp response = new s2c.CharacterLevelUp();
		response.err = 0;
		
		result.Complete(response);
	}
	
	private IEnumerator ReceivedCharacterConvert( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		SaveUserData ();
		SaveCharacterData ();
		SaveBoosterData ();
		SaveStageData ();

		s2c.CharacterConvert response = new s2c.CharacterConvert();
		response.err = 0;
		
		result.Complete(response);
	}

	/// <summary>
	/// Replies with err 0 without storing anything.
	/// </summary>
	private IEnumerator ReceivedRegisterPushId( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		s2c.RegisterPushId response = new s2c.RegisterPushId();
		response.err = 0;
		
		result.Complete(response);
	}

	/// <summary>
	/// Replies with err 0 without storing anything.
	/// </summary>
	private IEnumerator ReceivedRegisterCountryCode( IExtensible msg, FirebaseResult result )
	{
		yield return null;
		
		s2c.RegisterCountryCode response = new s2c.RegisterCountryCode();
		response.err = 0;
		
		result.Complete(response);
	}

	/// <summary>
	/// Returns null for message types that have no registered handler. Otherwise it starts the
	/// handler coroutine on this component and returns the result object at once. StartCoroutine
	/// runs the handler only up to its first yield, so callers must poll IsComplete.
	/// </summary>
	public FirebaseResult SendPacket(IExtensible msg)
	{
		uint id = XCSingleton<NetworkManager>.instance.ProtocolManager.GetMessageID(msg.GetType());
		if(ID_HANDLER_TABLE.ContainsKey(id))
		{
			FirebaseResult result = new FirebaseResult();
			StartCoroutine(ID_HANDLER_TABLE[id](msg, result));
			
			return result;
		}
		
		return null;
	}

    /// <summary>
    /// Converts the per-user JSON into an s2c.Load. Each of the info, boosters, characters and
    /// stage sections is optional, and a missing section leaves that part of the reply empty. Every
    /// section is parsed through the matching local data class's ReadFrom before it is copied into
    /// the reply.
    /// </summary>
    public s2c.Load LoadFromJson ( string loadData )
    {
        s2c.Load response = new s2c.Load ();
        response.info = new s2c.UserInfo ();
        
        Hashtable metaData = JsonManager.ReadJsonString(loadData);
        UserData userData = new UserData ();
        
        if ( null != metaData[ "info" ] )
        {
            userData.ReadFrom ( metaData[ "info" ] as Hashtable );
            response.info.card_mileage = userData.CardMileage;
            response.info.equipped_card = userData.EquippedCard;
            response.info.essence = userData.Essence;
            response.info.gold = userData.Gold;
            response.info.heart = userData.Heart;
            response.info.last_heart_update_time = userData.LastHeartUpdateTime;
            response.info.last_treasure_open_time = userData.LastTreasureTime;
            // This timestamp is set on the reply itself rather than on info. Country code and push
            // ID are not filled in on this path.
            response.info_last_modified_time = userData.LastModifiedTime;
            response.info.last_daily_reward_index = userData.LastDailyRewardIndex;
            response.info.last_daily_reward_time = userData.LastDailyRewardTime;
        }
        
        if ( null != metaData[ "boosters" ] )
        {
            UserBoosterData boosterData = new UserBoosterData ();
            boosterData.ReadFrom ( metaData[ "boosters" ] as Hashtable );
            
            foreach ( KeyValuePair<int, BoosterInfo> kv in boosterData.boosterInfos )
            {
                // Entries with no BoosterData are left out of the reply.
                if ( null == kv.Value.BoosterData )
                    continue;
                
                s2c.BoosterInfo boosterInfo = new s2c.BoosterInfo();
                boosterInfo.booster_id = kv.Value.BoosterData.ID;
                boosterInfo.count = kv.Value.Count;
                boosterInfo.last_update_time = kv.Value.RemainBoosterTime;
                
                response.boosters.Add ( boosterInfo );
            }
            response.boosters_last_modified_time = boosterData.LastModifiedTime;
        }

        if ( null != metaData[ "characters" ] )
        {
            UserCharacterData characterData = new UserCharacterData ();
            characterData.ReadFrom ( metaData[ "characters" ] as Hashtable );
            
            foreach ( KeyValuePair<int, CharacterCardInfo> kv in characterData.characterInfos )
            {
                if ( null == kv.Value.CharacterData )
                    continue;
                
                s2c.CharacterInfo characterInfo = new s2c.CharacterInfo();
                characterInfo.char_id = kv.Value.CharacterData.ID;
                characterInfo.exp = kv.Value.Exp;
                characterInfo.level = kv.Value.Level;
                characterInfo.num = kv.Value.Num;
                
                response.characters.Add ( characterInfo );
            }
            
            response.characters_last_modified_time = characterData.LastModifiedTime;
        }
        
        if ( null != metaData[ "stage" ] )
        {
            StageClearData stageData = new StageClearData ();
            stageData.ReadFrom ( metaData[ "stage" ] as Hashtable );
            
            foreach ( KeyValuePair<int, StageClearInfo> kv in stageData.stageClearInfos )
            {
                s2c.StageClearInfo stageClearInfo = new s2c.StageClearInfo();
                stageClearInfo.play_count = kv.Value.PlayCount;
                stageClearInfo.score = kv.Value.Score;
                stageClearInfo.stage_id = kv.Value.GameStageData.ID;
                stageClearInfo.star = kv.Value.Star;
                
                response.stages.Add ( stageClearInfo );
            }
            
            foreach ( KeyValuePair<int, StagePlayInfo> kv in stageData.stagePlayInfos )
            {
                s2c.StagePlayInfo stagePlayInfo = new s2c.StagePlayInfo();
                stagePlayInfo.play_count = kv.Value.PlayCount;
                stagePlayInfo.stage_id = kv.Value.GameStageData.ID;
                
                response.stage_plays.Add ( stagePlayInfo );
            }
            
            foreach ( KeyValuePair<int, StarBoxInfo> kv in stageData.starBoxInfos )
            {
                s2c.StarBoxInfo starBoxInfo = new s2c.StarBoxInfo();
                // The booleans are sent as 1 or 0.
                starBoxInfo.received = kv.Value.Received ? 1 : 0;
                starBoxInfo.starbox_id = kv.Value.StarBoxData.ID;
                
                response.starboxes.Add ( starBoxInfo );
            }
            
            foreach ( KeyValuePair<int, PortInfo> kv in stageData.portInfos )
            {
                s2c.PortInfo portInfo = new s2c.PortInfo();
                // The booleans are sent as 1 or 0.
                portInfo.passed = kv.Value.Passed ? 1 : 0;
                portInfo.port_id = kv.Value.PortData.ID;
                
                response.ports.Add ( portInfo );
            }
            
            response.stage_last_modified_time = stageData.LastModifiedTime;
        }

        return response;
    }

    /// <summary>
    /// Each Save method serializes one UserDataManager section and writes it with
    /// UpdateChildrenToMyDatabase under its own key: info, characters, boosters or stage. These are
    /// the same keys LoadFromJson reads back.
    /// </summary>
    public void SaveUserData ( )
    {
        UserData userData = XCSingleton< UserDataManager >.instance.UserData;
        string saveData = userData.WriteToJson ();
        m_firebaseUnityDatabase.Call ( "UpdateChildrenToMyDatabase", saveData, "info" );
    }

    public void SaveCharacterData ( )
    {
        UserCharacterData characterData = XCSingleton< UserDataManager >.instance.CharacterCard;
        string saveData = characterData.WriteToJson ();
        m_firebaseUnityDatabase.Call ( "UpdateChildrenToMyDatabase", saveData, "characters" );
    }

    public void SaveBoosterData ( )
    {
        UserBoosterData boosterData = XCSingleton< UserDataManager >.instance.Booster;
        string saveData = boosterData.WriteToJson ();
        m_firebaseUnityDatabase.Call ( "UpdateChildrenToMyDatabase", saveData, "boosters" );
    }

    public void SaveStageData ( )
    {
        StageClearData stageData = XCSingleton< UserDataManager >.instance.StageClearData;
        string saveData = stageData.WriteToJson ();
        m_firebaseUnityDatabase.Call ( "UpdateChildrenToMyDatabase", saveData, "stage" );
    }
}
