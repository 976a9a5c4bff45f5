/*
 * Shows a leaderboard of the player's social friends and downloads their profile pictures.
 * LoadLeaderboard checks the login, collects friend ids, and asks the backend for friends' scores.
 * OnScoresResult turns the result into ranked rows for the page slider, then scrolls to the
 * player's page. Score items queue picture URLs through AddRequest, and Update starts at most
 * MAX_CONCURRENT_REQUESTS downloads at a time, spaced by TEXTURE_REQUEST_DELAY. Finished downloads
 * go into SocialTextureCacheManager. The processing icon is shown while downloads are in flight
 * and hidden when none remain. Status text and the retry button report processing, invite or
 * timeout states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardGUI : MonoBehaviorSingletonGUI3D<LeaderboardGUI>
{
    /// <summary>
    /// Keyed by social id, so a duplicate id keeps the last friend seen. It is rebuilt on each load
    /// and used to match backend score rows to names and pictures.
    /// </summary>
    private Dictionary<string, SocialUserFriend> friends = new Dictionary<string, SocialUserFriend>();
    /// <summary>
    /// URLs waiting to be downloaded. An entry stays here until Update moves it to pendingRequests.
    /// </summary>
    private Queue<TextureRequest> requestQueue = new Queue<TextureRequest>();
    /// <summary>
    /// Downloads in flight, never more than MAX_CONCURRENT_REQUESTS because Update adds only below
    /// that limit.
    /// </summary>
    private List<TextureRequest> pendingRequests = new List<TextureRequest>();
    public LeaderboardResetText resetText;
    public GUI3DPopFrontTransition processingIcon;
    public GUI3DButton retryButton;
    public LeaderboardPageSlider pageSlider;
    public LeaderboardPageButton nextButton;
    public LeaderboardPageButton previousButton;
    public GUI3DText inviteText;
    public static int MAX_FRIENDS = 30;
    public static int MAX_CONCURRENT_REQUESTS = 2;
    /// <summary>
    /// The minimum seconds between starting two downloads. Each failed download raises it by 0.05,
    /// up to 1.5, and no shown code lowers it. It is static, so the raised value is shared by every
    /// instance.
    /// </summary>
    public static float TEXTURE_REQUEST_DELAY = 0.05f;
    /// <summary>
    /// -1 means the player's page is unknown, and SlideToPlayerPage then does nothing.
    /// </summary>
    private int playerPageIndex = -1;
    private BackendLeaderboardsBase bl;
    /// <summary>
    /// Set once scores have been shown. After that, LoadFacebookFriendsData only updates the status
    /// text.
    /// </summary>
    private bool loadedData;
    private float timeCounter;

    /// <summary>
    /// Null or empty URLs are ignored. There is no duplicate check, so the same URL can be queued
    /// more than once.
    /// </summary>
    public void AddRequest(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            requestQueue.Enqueue(new TextureRequest(url));
        }
    }

    /// <summary>
    /// Drops only queued URLs. Downloads already in pendingRequests keep running and are still
    /// cached.
    /// </summary>
    public void ClearRequestQueue()
    {
        requestQueue.Clear();
    }

    public class TextureRequest
    {
        public string url;
        public WWW request;

        public TextureRequest(string url)
        {
            this.url = url;
            request = null;
        }
    }

    /// <summary>
    /// Runs on every GUI state change. The load runs only for the "Leaderboard" state and only
    /// until one load has found the user logged in, so each re-entry retries a load that was not
    /// logged in.
    /// </summary>
    public void OnLeaderboardGUILoad(string state)
    {
        if (state == "Leaderboard")
        {
            Debug.Log("Entering leaderboard");
            if (!loggedIn)
            {
                LoadLeaderboard();
            }
        }
    }

    /// <summary>
    /// Called every frame. It first collects finished or failed downloads, then may start one new
    /// download if the spacing delay has passed and a slot is free.
    /// </summary>
    public void Update()
    {
        timeCounter += Time.deltaTime;
        List<TextureRequest> finished = new List<TextureRequest>();
        foreach (TextureRequest item in pendingRequests)
        {
            if (item.request != null)
            {
                // A request still downloading with no error matches neither branch and stays
                // pending until a later frame.
                if (string.IsNullOrEmpty(item.request.error) && (item.request.isDone))
                {
                    SocialTextureCacheManager.CacheTexture(item.url, item.request);
                    finished.Add(item);
                }
                else
                {
                    if (!string.IsNullOrEmpty(item.request.error))
                    {
                        // The backoff grows by 0.05 per failure. For example, three failures take
                        // 0.05 to 0.20 seconds. The failed URL is queued again at the back.
                        TEXTURE_REQUEST_DELAY = Mathf.Min(1.5f, TEXTURE_REQUEST_DELAY + 0.05f);
                        finished.Add(item);
                        Debug.Log("ERROR LOADING IMAGE, DELAY: " + TEXTURE_REQUEST_DELAY);
                        AddRequest(item.url);
                    }
                }
            }
        }

        // Removal waits until after the loop, because removing from pendingRequests while
        // enumerating it would throw.
        if (finished.Count > 0)
        {
            foreach (TextureRequest tr in finished)
            {
                pendingRequests.Remove(tr);
            }

            // Hides the icon only when the last in-flight download has finished.
            if (processingIcon && pendingRequests.Count == 0)
                processingIcon.StartOutroTransition();
        }

        // timeCounter resets only when a download actually starts, so a waiting URL starts as soon
        // as a slot frees up.
        if (timeCounter > TEXTURE_REQUEST_DELAY)
        {
            if ((requestQueue.Count > 0) && (pendingRequests.Count < MAX_CONCURRENT_REQUESTS))
            {
                timeCounter = 0;
                TextureRequest tr = requestQueue.Dequeue();
                tr.request = new WWW(tr.url);
                pendingRequests.Add(tr);
                // A count of 1 right after adding means the pending list was empty before, so the
                // icon's intro plays once per burst of downloads.
                if (processingIcon && pendingRequests.Count == 1)
                    processingIcon.StartIntroTransition(true);
            }
        }

    }

    /// <summary>
    /// Called from LeaderboardPageSlider.OnRefresh, so refreshing the slider hides the processing
    /// icon.
    /// </summary>
    public void OnSlide()
    {
        if (processingIcon)
            processingIcon.StartOutroTransition();
    }

    /// <summary>
    /// Updates the reset countdown only when the backend call succeeded.
    /// </summary>
    private void OnTimeLeftToReset(bool res, TimeSpan ts)
    {
        if (res && resetText != null)
        {
            resetText.UpdateText(ts);
        }
    }

    private bool loggedIn = false;
    /// <summary>
    /// Also the retry button's action. It hides the retry button, then either starts a friends and
    /// scores load or shows the invite text when the user is not logged in.
    /// </summary>
    public void LoadLeaderboard()
    {
        Debug.Log("Loading leadearboards...");
        retryButton.SetVisible(false);
        Debug.Log("SolnoLioSocial.Instance.IsFacebookLoggedIn(): " + SolnoLioSocial.Instance.IsFacebookLoggedIn());
        if (SolnoLioSocial.Instance.IsFacebookLoggedIn())
        {
            Debug.Log("Initializing leaderboards...");
            SetProcessingText();
            // Removing before adding keeps exactly one subscription from this object, even when
            // LoadLeaderboard runs many times.
            MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded -= LoadFacebookFriendsData;
            MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded += LoadFacebookFriendsData;

            // A fresh map, so friends from an earlier load do not mix with this one.
            friends = new Dictionary<string, SocialUserFriend>();

            bl = SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendLeaderboards();

            // Called directly as well as through the event, so friends that are already loaded are
            // used right away and later arrivals still trigger a load.
            LoadFacebookFriendsData();

            LeaderboardManager.Instance.GetTimeLeftToReset(new GarvaRoGetTimeLeftToResetRes(OnTimeLeftToReset));
            loggedIn = true;    
        }
        else
        {
            loggedIn = false;
            SetInviteText();
        }
    }

    public void OnDebugScoreResult(bool finishOk, string error)
    {
    }

    /// <summary>
    /// Sets up the backend, shows the processing icon until the first scores arrive, and hooks the
    /// page's own transition end and the GUI state changes.
    /// </summary>
    protected override void Initialize()
    {
        SolnoLioLeaderboardsAndAchievementsBackEnd.Init();

        if (processingIcon)
            processingIcon.StartIntroTransition();

        GUI3DPopFrontTransition evtTransition = gameObject.GetComponent<GUI3DPopFrontTransition>();
        if (evtTransition)
        {
            evtTransition.TransitionEndEvent += SlideToPlayerPage;
        }

        MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.OnChangeState += OnLeaderboardGUILoad;
    }

    /// <summary>
    /// Checks IsAvailable first so teardown does not access singletons that are already destroyed.
    /// </summary>
    protected override void Destroy()
    {
        if(MonoBehaviorSingletonCreate<SocialFriendsManager>.IsAvailable())
            //If the instance has been destroyed we don't need to remove the delegate
            MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded -= LoadFacebookFriendsData;
        if(MonoBehaviorSingleton<GUI3DManager>.IsAvailable())
            MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.OnChangeState -= OnLeaderboardGUILoad;
    }

    /// <summary>
    /// Must run after the slider holds the items, because the page number comes from the slider's
    /// content.
    /// </summary>
    public void UpdatePlayerPageIndex(LeaderboardScoreData data)
    {
        playerPageIndex = pageSlider.GetItemPageNumber(data);
    }

    /// <summary>
    /// Runs at the end of this object's transition and directly from OnScoresResult with a null
    /// event. The event argument is not used.
    /// </summary>
    public void SlideToPlayerPage(GUI3DOnTransitionEndEvent evt)
    {
        if (playerPageIndex != -1)
        {
            pageSlider.Refresh(true);
            pageSlider.CurrentPage = playerPageIndex;
        }
    }

    /// <summary>
    /// Before scores are loaded, it rebuilds the friend map and asks the backend for scores, or
    /// shows invite or processing text when there are no friends. After scores are loaded, it only
    /// updates the text.
    /// </summary>
    public void LoadFacebookFriendsData()
    {
        if (!loadedData)
        {
            Debug.Log("LoadFacebookFriendsData");

            List<SocialUserFriend> fs = MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.GetFriends(false, false);
            friends.Clear();

            foreach (SocialUserFriend f in fs)
            {
                // Indexing instead of Add overwrites duplicate ids rather than throwing.
                friends[f.Id] = f;
            }

            Debug.Log("friends.Count: " + friends.Count);

            if (friends != null && friends.Count > 0)
            {

                List<string> validFriends = new List<string>();

                // Only the first MAX_FRIENDS ids that the dictionary enumerates are sent. With 45
                // friends, 30 ids go to the backend.
                int x = 0;
                foreach (SocialUserFriend f in friends.Values)
                {
                    if (x++ < MAX_FRIENDS)
                        validFriends.Add(f.Id);
                }

                Debug.Log("FS.Count: " + validFriends.Count);
                
                bl.GetScoresFriends("score", LeaderboardTime.ALL_TIME, validFriends.ToArray(), OnScoresResult);
            }
            else
            {
                // An empty list only means "no friends" once the manager reports loading finished.
                // Before that, the load is still in progress.
                if (MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.FriendsLoaded)
                {
                    SetInviteText();
                }
                else
                {
                    SetProcessingText();
                }
            }            
        }
        else
        {
            if (friends == null || friends.Count == 0)
            {
                if (MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.FriendsLoaded)
                {
                    SetInviteText();
                }
                else
                {
                    SetProcessingText();
                }            
            }
        }
    }

    /// <summary>
    /// The backend callback. On success it builds the rows, adds the player, drops zero scores,
    /// sorts, ranks, fills the slider and scrolls to the player. On failure it shows the timeout
    /// text and the retry button.
    /// </summary>
    public void OnScoresResult(bool finishOk, string error)
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
		Debug.Log ("Scores result: " + finishOk + " - " + error);
        if (finishOk)
        {
            List<GameLeaderboard> data = bl.GetScoreData();
            List<LeaderboardScoreData> list = new List<LeaderboardScoreData>();

            // These values remain if the result has no row for the player. A score of 0 means the
            // player's row is removed below.
            int playerRank = 999;
            int playerScore = 0;

            foreach (GameLeaderboard score in data)
            {
                Debug.Log("PlayerId: " + score.playerId);
                if (friends.ContainsKey(score.playerId))
                {                    
                        SocialUserFriend friend = friends[score.playerId];

                        string url = friend.Picture128;

                        // The backend rank is zero-based, hence +1. The loop after sorting
                        // overwrites it anyway.
                        list.Add(new LeaderboardScoreData(score.rank + 1, score.score, friend.Name, url, score.playerLevel));
                           Debug.Log("LEADER GUI " + friend.Name);
                }
                else
                {
                    // The player is matched here only when their id is not also in the friend map.
                    if (score.playerId == GamePlayer.PlayerId)
                    {
                        playerRank = score.rank;
                        playerScore = score.score;
                    }
                }
            }

            string player_url = "http://graph.facebook.com/" + GamePlayer.FacebookPlayerId + @"/picture?width=128&height=128";


            // The player's row is built separately with a picture URL from their social id and the
            // level from local game data.
            LeaderboardScoreData playerData = new LeaderboardScoreData(playerRank + 1, playerScore, GamePlayer.PlayerName, player_url, PlayerAccount.GameData.Level);

            list.Add(playerData);

            //Remove score = 0 players and then will be sorted
            List<LeaderboardScoreData> toRemove = new List<LeaderboardScoreData>();
            // Rows are collected first and removed in a second loop, because the list cannot be
            // changed while it is enumerated.
            foreach (LeaderboardScoreData lsd in list)
            {
                if (lsd.score == 0)
                {
                    toRemove.Add(lsd);
                }
            }
            foreach (LeaderboardScoreData lsd in toRemove)
            {
                list.Remove(lsd);
            }

            // Sorts through LeaderboardScoreData.CompareTo, highest score first.
            list.Sort();
            pageSlider.Clear();
            // Ranks come from sorted order. For example, scores 500, 300 and 300 become ranks 1, 2
            // and 3, with ties in sort order.
            int rank = 1;
            foreach (LeaderboardScoreData lsd in list)
            {
                lsd.rank = rank++;
                if (pageSlider != null)
                {
                    pageSlider.AddItem(lsd);
                }
            }
            pageSlider.Refresh();
            UpdatePlayerPageIndex(playerData);

            // Scrolls to the player's page, found just above.
            SlideToPlayerPage(null);

            if (processingIcon)
                processingIcon.StartOutroTransition();
            
            loadedData = true;

            // The invite text is hidden when there are rows, and shown when every row was removed
            // for a zero score.
            if (inviteText && list.Count > 0)
            {
                inviteText.gameObject.SetActive(false);
            }
            else
            {
                if (list.Count == 0)
                {
                    SetInviteText();
                }
            }

            retryButton.SetVisible(false);
        }
        else
        {
            SetTimeOutText();
        }
    }

    /// <summary>
    /// Shown when the score request fails. The retry button calls LoadLeaderboard again.
    /// </summary>
    public void SetTimeOutText()
    {
        inviteText.gameObject.SetActive(true);
        inviteText.Text = "Could not retrieve leaderboards...";
        retryButton.SetVisible(true);
    }

    public void SetProcessingText()
    {
        inviteText.gameObject.SetActive(true);
        inviteText.Text = "Processing...";
        retryButton.SetVisible(false);
    }

    public void SetInviteText()
    {
        if (inviteText)
        {
            inviteText.gameObject.SetActive(true);
            inviteText.Text = "Invite your friends to join Skiing Fred!";
            retryButton.SetVisible(false);
        }
    }
}
