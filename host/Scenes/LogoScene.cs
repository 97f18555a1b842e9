// The first scene: the managers that live across scenes, and the logo with the language and consent screens.
using TMPro;
using UnityEngine;

public static class LogoScene
{
    // In TranslationsManager's order; the two languages shipped.
    static readonly string[] languages = { "English", "Français" };

    public static void Build()
    {
        Make.Camera();
        Managers();
        Logo();
    }

    static void Managers()
    {
        // Each manager is passed to Placeholders after its fields are set.
        Make.Placeholders(Make.Object<PlatformScript>("PlatformScript"));
        SaveManager save = Make.Object<SaveManager>("SaveManager");
        // Each player's outfit: the default items.
        for (int i = 0; i < 4; i++) save.outfitDatas.Add(new PlayerOutfitData { plBox = 19, plFace = 23, plHat = 31, plLegs = { 48, 56, 57, 58 }, plUi = 8 });
        // Versus counts, a player each.
        save.playerVersusWins.AddRange(new int[4]);
        save.versusJumps.AddRange(new int[4]);
        save.versusFalls.AddRange(new int[4]);

        SystemSaveSettings settings = Make.Object<SystemSaveSettings>("SystemSaveSettings");
        // All five volumes start at 1.
        settings.masterVolume = settings.musicVolume = settings.soundVolume = settings.rotationVolume = settings.vibrationVolume = 1f;
        // Each list gets one entry a player, four in all, so index i holds player i's setting.
        // Vibration and rotation strength start at 10, rotation volume at 1, and the rest at 0.
        for (int i = 0; i < 4; i++)
        {
            settings.plRotBtnAlong.Add(0);
            settings.plLockRot.Add(0);
            settings.plVibStrength.Add(10);
            settings.plJumpForce.Add(0);
            settings.plRotStrength.Add(10);
            settings.plBigBtn.Add(0);
            settings.rotationVolumeList.Add(1f);
        }

        Make.Placeholders(Make.Object<TranslationsManager>("TranslationsManager"));
        Make.Object<InputManager>("InputManager");

        AssignControllerTest assign = Make.Object<AssignControllerTest>("AssignControllerTest");
        for (int i = 0; i < 4; i++)
        {
            // The input sprites are named Input 1 to Input 4.
            assign.playerInputSprites.Add(new Sprite { name = "Input " + (i + 1) });
            // The button glyphs in the icon fonts: a, b, x, y, lb, start, rb.
            assign.plIcons.Add(new BelritoPlayerIcons { iconStrings = { "Ⓐ", "Ⓑ", "Ⓓ", "Ⓒ", "Ⓘ", "Ⓙ", "Ⓛ" } });
        }

        SoundEffectManager sounds = Make.Object<SoundEffectManager>("SoundEffectManager");
        // Four AudioSources, made as children of the manager, become its sound holders.
        for (int i = 0; i < 4; i++) sounds.availableSoundHolders.Add(Make.Object<AudioSource>("Sound " + (i + 1), sounds.transform));
        Make.Placeholders(sounds);

        MusicManager music = Make.Object<MusicManager>("MusicManager");
        music.myLevelSongSource = Make.Object<AudioSource>("Music", music.transform);
        // Five ambience clips and eight level songs, Song 0 to Song 7; the editor's music list has
        // the same count of eight.
        for (int i = 0; i < 5; i++) music.ambienceFiles.Add(Make.Sound("Ambience " + i));
        for (int i = 0; i < 8; i++) music.levelSongs.Add(Make.Sound("Song " + i));
        Make.Placeholders(music);
        Make.Placeholders(Make.Object<FadeManager>("FadeManager"));
        // The achievement manager's time trial levels hold TimeTrials.Level.
        Make.Object<AchievementManager>("AchievementManager").timeTrialLevels.Add(TimeTrials.Level);
        Cosmetics.Build();
        Make.Object<CcMng>("CcMng");
        // Catalogue.Fill fills the AssetHolder's lists, which LevelEditorScene numbers for its
        // palette.
        Catalogue.Fill(Make.Object<AssetHolder>("AssetHolder"));
    }

    static void Logo()
    {
        LogoAnalyticsScript logo = Make.Object<LogoAnalyticsScript>("Logo");
        Transform canvas = logo.transform;

        // Six letters at x -250 to 250 in steps of 100, centred on the logo. Each plays a single
        // pulse and starts inactive.
        logo.letters = new PulseOverTime[6];
        for (int i = 0; i < logo.letters.Length; i++)
        {
            PulseOverTime letter = Make.Object<PulseOverTime>("Letter" + (i + 1), canvas, -250f + 100f * i, 0f);
            letter.onePulse = true;
            letter.xCurve = Make.Curve(0f, 1f);
            letter.yCurve = Make.Curve(0f, 1f);
            letter.xDown = Make.Curve(1f, 0f);
            letter.yDown = Make.Curve(1f, 0f);
            letter.gameObject.SetActive(false);
            logo.letters[i] = letter;
        }

        Transform list = Make.Object("Languages", canvas).transform;
        // The language texts sit at y 300 and 250, hidden by zero scale, and languageTextList
        // keeps this order.
        for (int i = 0; i < languages.Length; i++)
        {
            TextMeshProUGUI text = Make.Text(languages[i], list, languages[i], 0f, 300f - 50f * i);
            text.transform.localScale = Vector3.zero;
            logo.languageTextList.Add(text);
        }
        logo.langInCurve = Make.Curve(0f, 1f);
        logo.langOutCurve = Make.Curve(1f, 0f);

        logo.analyticsNode = Make.Object("Analytics", canvas).transform;
        TextMeshProUGUI title = Make.Label("Title", logo.analyticsNode, "Analytics_Title", 0f, 200f).GetComponent<TextMeshProUGUI>();
        LabelLocalization question = Make.Label("Question", logo.analyticsNode, "Analytics_Text", 0f, 120f);
        question.formatText = true;
        // The three rows under the question sit at y 0, -60 and -120, each named after its key.
        string[] rows = { "Analytics_OptIn", "Analytics_OptOut", "Analytics_Privacy" };
        logo.allTexts = new TextMeshProUGUI[rows.Length];
        for (int i = 0; i < rows.Length; i++)
            logo.allTexts[i] = Make.Label(rows[i], logo.analyticsNode, rows[i], 0f, -60f * i).GetComponent<TextMeshProUGUI>();
        // analyticTexts holds the title and the question first, then the three rows, five texts in
        // all.
        logo.analyticTexts = new[] { title, question.GetComponent<TextMeshProUGUI>(), logo.allTexts[0], logo.allTexts[1], logo.allTexts[2] };
        logo.inCurve = Make.Curve(0f, 1f);
        logo.outCurve = Make.Curve(0f, 1f);
    }
}
