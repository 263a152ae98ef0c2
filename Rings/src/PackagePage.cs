/*
 * Shows the player's skill cards in a bag window that scales in and out. Enabling it asks the
 * server for the card box and scales it up. RunSetPakeage and ResetPackage build one card per
 * frame from a template under ContentSkillCard, behind a loading overlay, and track each card in
 * SkillCardList. Closing scales the window to zero and then deactivates it, and OnDisable destroys
 * the built cards. IsDoTween marks a running scale tween and stops OnEnable and the close button
 * from starting another.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PackagePage : MonoBehaviour
{
    #region Public Variable
    public static PackagePage Instance;
    #endregion

    #region Private Variable
    [SerializeField]
    RectTransform ThisRect;
    [SerializeField]
    RectTransform ContentSkillCard;
    [SerializeField]
    RectTransform CanvasRect;
    [SerializeField]
    GameObject CloneSkillCard;
    [SerializeField]
    Button ButtonClose;
    [SerializeField]
    System.Collections.Generic.List<GameObject> SkillCardList = new System.Collections.Generic.List<GameObject> ();
    float TweenTime = 0.25f;
    bool IsDoTween;
    Coroutine SetPakeageRoutine;
    #endregion

    #region UnityLifeCircle
    private void Awake ()
    {
        Instance = this;
        // The template stays hidden. The scene Canvas is looked up by name, replacing any value
        // set in the inspector.
        CloneSkillCard.SetActive (false);
        CanvasRect = GameObject.Find ("Canvas").GetComponent<RectTransform> ();
    }
    private void Start ()
    {
        AddEventListener ();
    }
    private void OnEnable ()
    {
        if ( ServerAPI.IsServerConnected () )
        {
            ServerAPI.GetSkillCardBoxPackage (ClientData.Instance.ClientAccount.SerialNum);
        }
        if ( !IsDoTween )
        {
            // The object is already active here, so the tween's closing SetActive(true) changes
            // nothing but the touch layer it notifies.
            StartCoroutine (TweenScale (Vector3.one, true));
        }
    }
    private void OnDisable ()
    {
        // Hiding stops the card-building coroutine, so the loading overlay it showed goes here.
        Loading.Instance.DestroyLoading ();
        // Cards from the last build are destroyed so the next enable starts from an empty list.
        if ( SkillCardList.Count > 0 )
        {
            for ( int i = 0; i < SkillCardList.Count; i++ )
            {
                Destroy (SkillCardList[i]);
            }
            SkillCardList.Clear ();
        }
    }
    #endregion

    #region Private Method
    private void AddEventListener()
    {
        EventTriggerListener.Get (ButtonClose.gameObject).onClick += OnClick;
    }

    private void OnClick(GameObject Go)
    {
        if ( Go.Equals (ButtonClose.gameObject) )
        {
            if ( !IsDoTween )
            {
                StartCoroutine (TweenScale (Vector3.zero, false));
            }
        }
    }

    #endregion

    #region Public Method

    public void AfterUse()
    {
        // Unlike the close button, this does not check IsDoTween.
        StartCoroutine (TweenScale (Vector3.zero, false));
    }



    // This function is batched to reduce lags when there are huge data
    public void RunSetPakeage (System.Collections.Generic.Dictionary<string, uint> pSkillCardBox)
    {
        SetPakeageRoutine = StartCoroutine (SetPakeage (pSkillCardBox));
    }
    #endregion
    #region Corountine
    //![Coroutine]
    private System.Collections.IEnumerator TweenScale(Vector3 scale, bool active)
    {
        IsDoTween = true;
        ThisRect.DOScale (scale, TweenTime);
        yield return new WaitForSeconds (TweenTime);
        IsDoTween = false;
        // Deactivation waits for the shrink to finish. Hiding the object then runs OnDisable,
        // which clears the cards.
        gameObject.SetActive (active);

        if ( active )
            EvtaRio.Library.EventCenter.Notify ((int)TouchPanelOrder.MainPage);
        else
            EvtaRio.Library.EventCenter.Notify ((int)TouchPanelOrder.Base);
        yield return null;
    }

    private System.Collections.IEnumerator SetPakeage (System.Collections.Generic.Dictionary<string, uint> pSkillCardBox)
    {
        // An empty box shows no overlay and builds nothing.
        if ( pSkillCardBox.Count > 0 )
        {
            Loading.Instance.ShowLoading (false);

            GameObject clone;
            ItemSkillCard itemskillcard;
            foreach ( System.Collections.Generic.KeyValuePair<string, uint> k in pSkillCardBox )
            {
                clone = Instantiate (CloneSkillCard);
                SkillCardList.Add (clone);
                itemskillcard = clone.GetComponent<ItemSkillCard> ();
                itemskillcard.SetSkillCard (k.Key, k.Value, ContentSkillCard, CanvasRect);

                // Yielding after each card spreads the work over frames, so 40 cards take 40
                // frames.
                yield return null;
            }
            Loading.Instance.DestroyLoading ();
        }
    }
    //![Coroutine]
    #endregion

    #region Interface Method
    public void ResetPackage (System.Collections.Generic.Dictionary<string, uint> pSkillCardBox)
    {
        // A build still adding cards is stopped first, with the loading overlay it showed.
        if ( SetPakeageRoutine != null )
        {
            StopCoroutine (SetPakeageRoutine);
            Loading.Instance.DestroyLoading ();
        }
        //把SkillCardList裡面準備好的所有卡片清掉
        if ( SkillCardList.Count > 0 )
        {
            for ( int i = 0; i < SkillCardList.Count; i++ )
            {
                Destroy (SkillCardList[i]);
            }
            SkillCardList.Clear ();
        }
        // The handle is kept again, so a further reset can stop this build.
        SetPakeageRoutine = StartCoroutine (SetPakeage (pSkillCardBox));
    }
    #endregion

}
