/*
 * Drives the main menu panel. Show sets the game state to MainUI, refreshes the sound icons, and
 * fills the localized texts and version. BtnEvent wires the play, sound, like and statistics
 * buttons and hides the like button on the Game4399 channel. Play opens the level list and hides
 * this panel. The sound button toggles SoundManager, and the F and R keys run the play button's
 * position tween.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class MainUI : BasePanelUI
{
    public Button playBtn;
    public Button soundBtn;
    public Button staticticsBtn;
    public Image soundOpen;
    public Image soundClose;
    public Button likeBtn;
    public Text playBtnText;
    public Text titleText;
    public Text versionText;
    public uTweenPosition playBtnTweenPosition;

    public override void Show()
    {
        base.Show();
        GameCtrl.Instance.gameState = GameState.MainUI;
        SetSoundImage();
        playBtnText.text = Localization.Instance.GetString("btn_play");
        titleText.text = Localization.Instance.GetString("title");
        // 显示版本
        versionText.text = Main.Instance.showVersion;
    }

    public override void BtnEvent()
    {
        base.BtnEvent();

        playBtn.onClick.AddListener(PlayBtnPress);
        soundBtn.onClick.AddListener(SoundBtnPress);
        likeBtn.onClick.AddListener(LikeBtnPress);
        staticticsBtn.onClick.AddListener(StaticticsBtnPress);
        // Only the button's visibility changes; its listener is still registered.
        if (Main.Instance.channelType == EChannelType.Game4399)
        {
            likeBtn.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Checked every frame while this component updates: F plays the tween forward and R
        // reverses it.
        if (Input.GetKeyDown(KeyCode.F))
        {
            playBtnTweenPosition.Play(PlayDirection.Forward);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            playBtnTweenPosition.Play(PlayDirection.Reverse);
        }
    }

    void PlayBtnPress()
    {
        SoundManager.Instance.PlayAudio("Audio_btn");
        UICtrl.Instance.levelUI.Show();
        Hide();
    }

    void SoundBtnPress()
    {
        // Flips sound based on its current state, then SetSoundImage redraws the icons so they
        // show the new state.
        if (SoundManager.Instance.SoundOpen)
        {
            SoundManager.Instance.StopSound();
        }
        else
        {
            SoundManager.Instance.ResumeSound();
        }
        SoundManager.Instance.PlayAudio("Audio_btn");
        SetSoundImage();
    }

    void LikeBtnPress()
    {
        SoundManager.Instance.PlayAudio("Audio_btn");
        Main.Instance.OpenCurGameOnMarket(false);
    }

    void StaticticsBtnPress()
    {
        SoundManager.Instance.PlayAudio("Audio_btn");
        UICtrl.Instance.statisticsUI.Show();
    }

    void SetSoundImage()
    {
        // Exactly one of the two icons is enabled at a time.
        soundOpen.enabled = SoundManager.Instance.SoundOpen;
        soundClose.enabled = !SoundManager.Instance.SoundOpen;
    }
}
