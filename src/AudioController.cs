/*
 * Loads a fixed set of sound clips through AudioCenter when the component starts, keeps the
 * integer handles that loading returns, and offers one play method per clip for other scripts,
 * such as the egg controller, to call. The handles are released in OnDestroy, so the loaded sounds
 * last only as long as this component. Start also applies the stored audio preference from
 * ApplicationRepository by muting or unmuting AudioCenter.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Integer handles returned by AudioCenter.loadSound in Start; each play method passes one back
    /// to AudioCenter.playSound.
    /// </summary>
    private int click;
    private int soundHit = 0;

    private int bobHit = 0;
    private int lucyHit = 0;
    private int groundHit = 0;
    private int launchBomb = 0;

    private int gameOver;
    private int success;

    private int star;
    private int stamp;

    private int countdown;

    private int countdownZero;

    void Start()
    {
        // Each handle loaded here needs a matching unloadSound in OnDestroy, so adding a clip
        // means adding a field, a load here, an unload there and a play method.
        this.soundHit = AudioCenter.loadSound("hit");
        this.bobHit = AudioCenter.loadSound("desk-call-bell-03");
        this.lucyHit = AudioCenter.loadSound("cartoon-sounds-gliss-02");
        this.click = AudioCenter.loadSound("button_click");
        this.groundHit = AudioCenter.loadSound("cartoon-sounds-bang-02");
        this.launchBomb = AudioCenter.loadSound("EXPLOSION_Recorded_02_stereo");
        this.gameOver = AudioCenter.loadSound("GameOverWitch");
        this.success = AudioCenter.loadSound("cartoon-sounds-gliss-03");
        this.countdown = AudioCenter.loadSound("BOW_Release_Arrow_Large_mono");
        this.countdownZero = AudioCenter.loadSound("shotgun-01");

        this.star = AudioCenter.loadSound("bow-arrow-hit-wood-01");
        this.stamp = AudioCenter.loadSound("IMPACT_Generic_07_mono");

        // The preference is read once per Start, so a later change to it is not picked up by this
        // component.
        if (ApplicationRepository.IsAudioEnabled())
        {
            AudioCenter.Unmute();
        }
        else
        {
            AudioCenter.Mute();
        }
    }

    void OnDestroy()
    {
        AudioCenter.unloadSound(this.soundHit);

        AudioCenter.unloadSound(this.bobHit);
        AudioCenter.unloadSound(this.lucyHit);

        AudioCenter.unloadSound(this.click);
        AudioCenter.unloadSound(this.countdown);
        AudioCenter.unloadSound(this.countdownZero);

        AudioCenter.unloadSound(this.groundHit);
        AudioCenter.unloadSound(this.launchBomb);
        AudioCenter.unloadSound(this.gameOver);
        AudioCenter.unloadSound(this.success);
        AudioCenter.unloadSound(this.star);
        AudioCenter.unloadSound(this.stamp);

    }

    /// <summary>
    /// A play method called before Start has run passes the field's default of 0 instead of a
    /// loaded handle.
    /// </summary>
    public void playHit()
    {
        AudioCenter.playSound(soundHit);
    }

    public void playBob()
    {
        AudioCenter.playSound(bobHit);
    }

    public void playLucy()
    {
        AudioCenter.playSound(lucyHit);
    }

    public void Click()
    {
        AudioCenter.playSound(click);
    }

    public void PlayCountdown()
    {
        AudioCenter.playSound(countdown);
    }

    public void PlayCountdownZero()
    {
        AudioCenter.playSound(countdownZero);
    }

    public void PlayHitGround()
    {
        AudioCenter.playSound(groundHit);
    }

    public void LaunchBomb()
    {
        AudioCenter.playSound(launchBomb);
    }

    public void GameOver()
    {
        AudioCenter.playSound(gameOver);
    }

    public void Star()
    {
        AudioCenter.playSound(star);
    }

    public void Stamp()
    {
        AudioCenter.playSound(stamp);
    }

    public void Success()
    {
        AudioCenter.playSound(success);
    }
}
