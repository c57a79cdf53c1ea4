/*
 * Drives the game's UI panels from level events. Awake stores a single static instance and wires
 * the start and retry buttons. OnEnable subscribes to the fail, start and complete events, and
 * OnDisable unsubscribes. Panels are shown or hidden by fading their CanvasGroup alpha with
 * DOTween. The GameObject is deactivated only once a fade-out finishes.
 */
using System;
using Animancer;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class UIManager : MonoBehaviour
{
    
    
    
    [Serializable]
public class References
{
    public CanvasGroup levelFailCanvasGroup;
    public CanvasGroup inGameCanvasGroup;
public CanvasGroup StartPanelCanvasGroup;
    public  CanvasGroup LevelOCmpletePanel;
        
    public CanvasGroup flash;
public Button gameStartBtn;
    public Button gameRetryButton;

    public TextMeshProUGUI text;

}
    /// <summary>
    /// Set in Awake, so whichever UIManager awakens last holds it.
    /// </summary>
    public static UIManager Instance;
    public References refs;
    public UiProps props;
   public float flashTime;
    private void Awake()
    {
       Instance = this;
       // Button listeners are added once per Awake, unlike the event handlers, which follow each
       // enable and disable.
       AssignCallbacks();
    }

    private void OnEnable()
    {
        EventsManager.LevelFail += OnLevelFailed;
       EventsManager.LevelStarted += OnLevelStarted;
       EventsManager.LevelComplete += OnLevelComplete;
    }

    private void OnLevelStarted()
    {
        HideStartPanel();
    }

    private void OnDisable()
    {
        EventsManager.LevelFail -= OnLevelFailed;
        EventsManager.LevelStarted -= OnLevelStarted;
        EventsManager.LevelComplete -= OnLevelComplete;
    }

    private void OnLevelFailed()
    {
        
     ShowFailPanel();
        // The overlay fades in over flashTime and then out over flashTime, so a flashTime of 0.25
        // gives a 0.5 second flash.
        Flash();
    }

    public void ShowFailPanel()
    {
        TurnOffInGamePanel();
       refs.levelFailCanvasGroup.gameObject.SetActive(true);
       refs.levelFailCanvasGroup.DOFade(1, props.showTime).SetEase(props.showEase);
    }

    void HideLevelFailedPanel()
    {
       // Deactivation waits for the fade to complete, so the panel stays visible while fading.
       refs.levelFailCanvasGroup.DOFade(0, props.showTime).SetEase(props.showEase).OnComplete(() => { refs.levelFailCanvasGroup.gameObject.SetActive(false);});
    }

    void Flash()
    {
        refs.flash.DOFade(1,flashTime).OnComplete(()=>
        {
            refs.flash.DOFade(0, flashTime);
        });
    }
    void TurnOffInGamePanel()
    {
        // Uses Unity's object truth test, so it skips an unassigned or destroyed group.
        if (refs.inGameCanvasGroup)
        {
            refs.inGameCanvasGroup.DOFade(0,0.2f).OnComplete(()=>refs.inGameCanvasGroup.gameObject.SetActive(false));
        }
    }
    public void HideStartPanel()
    {
        TurnOffInGamePanel();
        refs.StartPanelCanvasGroup.DOFade(0, props.showTime).SetEase(props.showEase).OnComplete(() => { refs.StartPanelCanvasGroup.gameObject.SetActive(false);});
    }

    public void Retry()
    {
        LevelManager.instance.loadLevel(LevelManager.instance.level);
        HideLevelFailedPanel();
        // Raising LevelStarted reaches OnLevelStarted, the same path the start button takes.
        EventsManager.LevelStarted?.Invoke();
    }

    public void SetDiamondText(int count)
    {
      refs.text.text = count.ToString();
        Debug.Log($"heart cout {count}");
    }
    [Serializable]
    public class UiProps
    {
        public float showTime;
        public Ease showEase;
    }
    
    void StartGame()
    {
        EventsManager.LevelStarted?.Invoke();
    }

    void AssignCallbacks()
    {
       refs.gameStartBtn.onClick.AddListener(StartGame);
        refs.gameRetryButton.onClick.AddListener(Retry);
    }

    void OnLevelComplete()
    {
        refs.LevelOCmpletePanel.gameObject.SetActive(true);
        // Uses a fixed 0.5 second fade and DOTween's default ease rather than the UiProps
        // settings.
        refs.LevelOCmpletePanel.DOFade(1, 0.5f);
    }
}
