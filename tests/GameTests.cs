/*
 * xUnit tests that build each level with Scenes.Build and drive it through Program.Run or direct
 * SendMessage calls, then check object state, PlayerPrefs and the text written to the console.
 * Before each test, the constructor sends console output to that test's own StringWriter and
 * resets PlayerPrefs, the store's pay switch and the held pointer. Count searches that text for
 * logged phrases such as sounds and ad events. Load builds a level and runs one frame so each
 * script's Start has run; tests that must change something before Start call Host.Load alone.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using GoogleMobileAds;
using OnePF;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scenes with the start's level builder and drives them as the start does.
public class GameTests
{
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        OpenIAB.SetPaysForTest(false);
        Input.Release();
        Host.LevelBuilder = Scenes.Build;
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so this throws once the aquarium is unloaded; the
    /// exit test keeps it in a local before leaving the level.
    /// </summary>
    static InterfacePrin Ui => GameObject.Find("interface").GetComponent<InterfacePrin>();

    static void Load(string level)
    {
        Host.Load(level);
        Host.Frame();
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    /// <summary>
    /// A tolerance of 1e-3 for positions that come out of ray and rotation maths, where exact
    /// equality fails on rounding.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);

    int Count(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;

    [Fact]
    public void TitlePlaysWithAdOpensMarketAndQuits()
    {
        Load("portada");
        var title = GameObject.Find("portada").GetComponent<portada>();
        // Jugar only asks for acuario. The load happens at the end of the next frame, so the level
        // stays the title until Host.Frame below.
        title.SendMessage("Jugar");
        Assert.True(title.Oscuro.activeSelf);
        Assert.Equal(1, Count("shown full screen"));
        Host.Frame();
        Assert.Equal("acuario", Application.loadedLevelName);
        Load("portada");
        // Each command runs a frame; Escape on the title calls Application.Quit, which sets
        // Host.Quit.
        Run("portada BtnMasJuegos", "portada BtnRate", "key Escape");
        Assert.Equal(1, Count("OpenURL market://search?q=DrabeVel"));
        Assert.Equal(1, Count("OpenURL market://details?id=com.drabevel.acuario"));
        Assert.True(Host.Quit);
    }

    [Fact]
    public void NoAdIsShownOnceNoAdsIsBought()
    {
        // Set before loading, so publiadmob's Awake finds the key and keeps 0.
        PlayerPrefs.SetInt("MuestraPubli", 0);
        Load("portada");
        Run("portada Jugar", "interface Salir");
        Assert.Equal("portada", Application.loadedLevelName);
        Assert.Equal(0, Count("full screen"));
        // Only banner creation logs the lowercase word banner, so 0 also shows that no banner was
        // created.
        Assert.Equal(0, Count("banner"));
    }

    [Fact]
    public void AquariumStartShowsOwnedFishButtonsBannerAndPitch()
    {
        // Fish counts: 0 is not bought (button Comprar), 1 is bought but hidden, and 2 is bought
        // and shown. So pez_globo is the only fish shown, and only pez_payaso offers Comprar.
        PlayerPrefs.SetInt("pez_globo", 2);
        PlayerPrefs.SetInt("pez_angel", 1);
        // Host.Load runs no frame, so the pitch is set before InterfacePrin's Start; the assertion
        // shows Start copying it into NivelBurb.
        Host.Load("acuario");
        Ui.SonidoBurb.pitch = 0.7f;
        Host.Frame();
        Assert.Equal(0.7f, Ui.NivelBurb.value);
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(Ui.Peces, f => f.activeSelf));
        Assert.Equal(new[] { "Comprar", "Comprado", "Comprado" }, Array.ConvertAll(Ui.BotonesTienda, b => b.image.sprite.name));
        Assert.Equal(1, Count("YOUR_BANNER_AD_UNIT_ID shown"));
    }

    [Fact]
    public void GlassIsSometimesDirtyAtStart()
    {
        bool dirty = false, clean = false;
        // Whether the glass starts dirty is random, so the level is loaded up to 60 times until
        // both outcomes have been seen; alpha is 1 when dirty and 0 when clean.
        for (int i = 0; i < 60 && !(dirty && clean); i++)
        {
            Load("acuario");
            Assert.Equal(Ui.TapaSuciaGO.activeSelf ? 1 : 0, Ui.TapaSucia.material.color.a);
            if (Ui.TapaSuciaGO.activeSelf) dirty = true; else clean = true;
        }
        Assert.True(dirty && clean);
    }

    [Fact]
    public void SliderSetsBubblePitch()
    {
        Load("acuario");
        Run("slider 1.5");
        Assert.Equal(1.5f, Ui.SonidoBurb.pitch);
    }

    [Fact]
    public void FeedingSendsFishToFoodForTwoSecondsAndDirtiesGlass()
    {
        Load("acuario");
        // Starts from clean glass, so the loop below shows it stays clean until the eleventh
        // feeding.
        Ui.TapaSuciaGO.SetActive(false);
        // A second BotonComida while food is out emits nothing more.
        Run("interface BotonComida", "interface BotonComida");
        Assert.Equal(1, Count("ComidaPart emits 20"));
        Assert.Equal(Ui.DestComida.position, InterfacePrin.Destino);
        // The two commands ran two frames, so 117 frames (1.95 s at 1/60 s each) have passed and
        // food is still out. Ten more make 127 frames, 2.12 s, and Destino is back to zero.
        Run("wait 115");
        Assert.Equal(Ui.DestComida.position, InterfacePrin.Destino);
        Run("wait 10");
        Assert.Equal(Vector3.zero, InterfacePrin.Destino);
        // Feedings 2 to 11, each followed by 125 frames (over 2 s) so the food is gone before the
        // next; the glass is clean before the 11th and dirty after it.
        for (int i = 2; i <= 11; i++)
        {
            Assert.False(Ui.TapaSuciaGO.activeSelf);
            Run("interface BotonComida", "wait 125");
        }
        Assert.True(Ui.TapaSuciaGO.activeSelf);
    }

    [Fact]
    public void SpongeCleansGlassAndGoesBack()
    {
        Load("acuario");
        Ui.TapaSuciaGO.SetActive(true);
        Ui.TapaSucia.material.color = new Color(1, 1, 1, 1);
        var sponge = GameObject.Find("Esponja").transform;
        // BotonPulsado takes the sponge, then the touch moves it to the pointer's screen point.
        Run("Esponja BotonPulsado", "touch 640 360");
        Assert.Equal(new Vector3(640, 360, 0), sponge.position);
        Assert.True(Ui.TapaSucia.material.color.a < 1);
        // 720 frames, 12 s of holding the sponge on the glass, wipe the dirt away.
        Run("wait 720");
        Assert.False(Ui.TapaSuciaGO.activeSelf);
        Run("release", "Esponja SoltamosBoton");
        Assert.Equal(new Vector3(1200, 80, 0), sponge.position);
    }

    [Fact]
    public void StoreTogglesOwnedFishAndSendsOthersToBilling()
    {
        PlayerPrefs.SetInt("pez_globo", 2);
        Load("acuario");
        Run("interface CompraItem pez_globo");
        Assert.Equal(1, PlayerPrefs.GetInt("pez_globo"));
        Assert.False(Ui.Peces[1].activeSelf);
        Run("interface CompraItem pez_globo");
        Assert.Equal(2, PlayerPrefs.GetInt("pez_globo"));
        Assert.True(Ui.Peces[1].activeSelf);
        Assert.Equal(2, Count("Sound Ruido"));
        // The constructor set the store not to pay, so both purchases fail as unpaid and nothing
        // is credited.
        Run("interface CompraItem pez_payaso", "interface CompraItem no_ads");
        Assert.Equal(2, Count("purchaseFailedEvent: unpaid"));
        Assert.Equal(0, PlayerPrefs.GetInt("pez_payaso"));
        Assert.Equal(1, PlayerPrefs.GetInt("MuestraPubli"));
        PlayerPrefs.SetInt("MuestraPubli", 0);
        Run("interface CompraItem no_ads");
        Assert.Equal(1, Count("Intentando comprar ... no_ads"));
    }

    [Fact]
    public void PaidPurchasesStoreFishAndStopAds()
    {
        Load("acuario");
        OpenIAB.SetPaysForTest(true);
        Run("interface CompraItem pez_payaso");
        Assert.Equal(2, PlayerPrefs.GetInt("pez_payaso"));
        Assert.True(Ui.Peces[0].activeSelf);
        Assert.Equal("Comprado", Ui.BotonesTienda[0].image.sprite.name);
        Run("interface CompraItem no_ads");
        Assert.Equal(0, PlayerPrefs.GetInt("MuestraPubli"));
        Assert.Equal(1, Count("YOUR_BANNER_AD_UNIT_ID hidden"));
        Assert.Equal(2, Count("queryInventorySucceededEvent"));
    }

    [Fact]
    public void NoPurchaseBeforeBillingReportsSupport()
    {
        Host.Load("acuario");
        OpenIAB.SetPaysForTest(true);
        // No frame has run, so no script's Start has either; nothing about a purchase is logged
        // and nothing is credited.
        GameObject.Find("tiendaiab").SendMessage("CompraItem", "pez_payaso");
        Assert.Equal(0, Count("purchase"));
        Assert.Equal(0, PlayerPrefs.GetInt("pez_payaso"));
    }

    [Fact]
    public void ZoomBeepsAndSwitchesSpriteAndFieldOfView()
    {
        Load("acuario");
        Run("interface PulsaZoom");
        Assert.Equal(10, Camera.main.fieldOfView);
        Assert.Same(Ui.BtnZoom[1], Ui.Zoom.image.sprite);
        Run("interface PulsaZoom");
        Assert.Equal(12, Camera.main.fieldOfView);
        Assert.Same(Ui.BtnZoom[0], Ui.Zoom.image.sprite);
        Assert.Equal(2, Count("Sound Beep"));
    }

    [Fact]
    public void GlassButtonsBeepAndSwitchMaterial()
    {
        Load("acuario");
        for (int i = 0; i < 3; i++)
        {
            Run("interface BotonXtal" + (i + 1));
            // Assert.Same holds because Renderer.material hands back the assigned Material itself
            // here.
            Assert.Same(Ui.MAtXtal[i], Ui.TapaFrontal.material);
        }
        Assert.Equal(3, Count("Sound Beep"));
    }

    [Fact]
    public void ExitDarkensClosesPanelsShowsAdAndLoadsTitle()
    {
        Load("acuario");
        var ui = Ui;
        ui.PanelTienda.SetActive(true);
        // Sent directly with no frame, so the pending title load waits for Host.Frame below.
        ui.SendMessage("Salir");
        Assert.True(ui.Oscuro.activeSelf);
        Assert.False(ui.PanelTienda.activeSelf);
        Assert.Equal(1, Count("shown full screen"));
        Host.Frame();
        Assert.Equal("portada", Application.loadedLevelName);
        Load("acuario");
        // The Escape frame both asks for the title and loads it at its end.
        Run("key Escape");
        Assert.Equal("portada", Application.loadedLevelName);
    }

    [Fact]
    public void TouchSetsDestinoWhereItsRayHitsTheGlass()
    {
        Load("acuario");
        Run("touch 640 360");
        // The centre pixel gives a ray straight down +z, meeting the glass's front face at 40 -
        // 0.2/2 = 39.9.
        Near(new Vector3(0, 0, 39.9f), InterfacePrin.Destino);
        // At y 710 the slope is (2*710/720 - 1)*tan 6° ≈ 0.102. That puts the ray at y ≈ 4.08 on
        // the front face, above the glass's top at 3.8, so it misses and Destino is zero.
        Run("touch 640 710");
        Assert.Equal(Vector3.zero, InterfacePrin.Destino);
        Run("touch 640 360", "release");
        Assert.Equal(Vector3.zero, InterfacePrin.Destino);
        Run("touch 640 60");
        Assert.Equal(Vector3.zero, InterfacePrin.Destino);
    }

    [Fact]
    public void TouchIsIgnoredWhilePanelIsOpenOrFoodIsOut()
    {
        Load("acuario");
        Run("touch 640 360");
        Ui.PanelOpciones.SetActive(true);
        // With the options panel open the release is ignored, so Destino keeps the touch point.
        Run("release");
        Near(new Vector3(0, 0, 39.9f), InterfacePrin.Destino);
        Ui.PanelOpciones.SetActive(false);
        // While food is out, a touch leaves Destino on the food.
        Run("interface BotonComida", "touch 640 360");
        Assert.Equal(Ui.DestComida.position, InterfacePrin.Destino);
    }

    [Fact]
    public void FishSwimFollowDestinoFasterAndTurnWhenTouching()
    {
        Load("acuario");
        var fish = GameObject.Find("pez_dorado").GetComponent<ai_pez>();
        // 60 frames is one second; in the next second the fish moves 0.5/4 = 0.125 along the
        // forward it had.
        Run("wait 60");
        Vector3 start = fish.transform.position, forward = fish.transform.forward;
        Run("wait 60");
        Near(start + forward * (0.5f / 4), fish.transform.position);
        InterfacePrin.Destino = fish.transform.position + new Vector3(5, 0, 0);
        // With Destino 5 to its right, the fish speeds up to 0.75 and within 30 frames faces
        // mostly along +x.
        Run("wait 30");
        Assert.Equal(0.75f, fish.vel);
        Assert.True(fish.transform.forward.x > 0.5f);
        InterfacePrin.Destino = Vector3.zero;
        Run("wait 1");
        Assert.Equal(0.5f, fish.vel);
        Assert.Equal(0.5f, fish.anim.states[0].speed);
        forward = fish.transform.forward;
        Run("pez_dorado OnCollisionEnter", "wait 29");
        // A dot product below 0.77 means the collision turned it by more than about 40 degrees
        // within 30 frames.
        Assert.True(System.Numerics.Vector3.Dot(forward, fish.transform.forward) < 0.77f);
    }

    [Fact]
    public void ButtonsShrinkOnPressAndPulse()
    {
        Load("acuario");
        var zoom = Ui.Zoom.transform;
        Run("Zoom OnPointerDown");
        // Pressing scales the button to 0.9; the 10 frames after release bring it back to 1.
        Assert.Equal(0.9f, zoom.localScale.x, 3);
        Run("Zoom OnPointerUp", "wait 10");
        Assert.Equal(1, zoom.localScale.x);
        Load("portada");
        var button = GameObject.Find("BtnJugar").transform;
        float max = 0, min = 2;
        // Over 120 frames (2 s) the title button pulses. min is tracked only after max passes 1.1,
        // so it measures the swing back down.
        for (int i = 0; i < 120; i++)
        {
            Host.Frame();
            max = Math.Max(max, button.localScale.x);
            if (max > 1.1f) min = Math.Min(min, button.localScale.x);
        }
        Assert.InRange(max, 1.1f, 1.11f);
        Assert.InRange(min, 0.99f, 1);
    }

    [Fact]
    public void AdsShowUntilNoAdsIsBought()
    {
        // Loading the title runs publiadmob's Awake, which sets MuestraPubli to 1 in the cleared
        // PlayerPrefs.
        Load("portada");
        Assert.Equal(1, PlayerPrefs.GetInt("MuestraPubli"));
        Load("acuario");
        var ads = GameObject.Find("publiadmob");
        ads.SendMessage("MuestraCompleto");
        // This banner count comes from the aquarium's start; MuestraCompleto adds only the
        // full-screen ad.
        Assert.Equal(1, Count("YOUR_BANNER_AD_UNIT_ID shown"));
        Assert.Equal(1, Count("shown full screen"));
        ads.SendMessage("OcultaTodos");
        Assert.Equal(1, Count("YOUR_BANNER_AD_UNIT_ID hidden"));
    }

    [Fact]
    public void PurchaseInsideAdIsAcceptedOnlyForTheTestSku()
    {
        // The title load runs Awake, which loads the interstitial and registers the ad script as
        // its purchase listener; PurchaseForTest needs both.
        Load("portada");
        GoogleMobileAdsDemoScript.OutputMessage = null;
        // The handler refuses pez_payaso, so no purchase finishes and OutputMessage stays null;
        // android.test.purchased is accepted.
        Assert.Null(AdClient.PurchaseForTest("pez_payaso"));
        Assert.Null(GoogleMobileAdsDemoScript.OutputMessage);
        Assert.True(AdClient.PurchaseForTest("android.test.purchased").Finished);
        Assert.Equal("Purchase Succeeded! Credit user here.", GoogleMobileAdsDemoScript.OutputMessage);
    }
}
