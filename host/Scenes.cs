/*
 * Registers a layout builder for each scene by name, so that opening a scene builds its objects
 * and links the scripts to one another. The layouts use the Make, Obj, Label and Button helpers
 * imported from Layout. Common and Header supply the parts scenes share. Menu builds the main menu
 * panel by panel, with LevelPanel and Popup as helpers. Each builder stores the objects it creates
 * into the fields of the scripts that read them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Layout;

/// <summary>
/// How each scene the game loads is laid out, in build order (index 0 is Car_UI_New). A layout
/// makes the objects with the scripts the code expects there and wires them as the code reads them;
/// Layout.FillScene gives every field still empty a placeholder.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        // Once Car_UI_New has a non-negative index the layouts are taken as registered, so a
        // second call adds nothing.
        if (Runtime.SceneIndex("Car_UI_New") >= 0) return;
        // The calls are in build order, which puts Car_UI_New at index 0.
        Scene("Car_UI_New", Menu);
        Scene("Instruction", Instruction);
        Scene("CarSelectionMain", CarSelection);
        Scene("CarService", CarService);
        Scene("UpgradeCars", UpgradeCars);
        Scene("CarCustomization", CarCustomization);
        // The four race scenes share one builder, and each passes its own scene name to Race.
        Scene("CupRound", () => Race("CupRound"));
        Scene("KnockoutRound", () => Race("KnockoutRound"));
        Scene("TimeTrial", () => Race("TimeTrial"));
        Scene("PinkSlipRound", () => Race("PinkSlipRound"));
        Scene("RaceOverScene", RaceOver);
    }

    /// <summary>The objects every scene has: the sound player, the main camera and a canvas.</summary>
    static GameObject Common()
    {
        // SoundManager and the camera are made with no parent, while the canvas is returned so
        // callers can build the UI under it.
        Make<SoundManager>("SoundManager");
        var camera = Make<Camera>("Main Camera");
        // The MainCamera tag is what lets Camera.main find this camera.
        camera.tag = "MainCamera";
        return Obj("Canvas");
    }

    static HeaderController Header(GameObject canvas)
    {
        // The three labels are children of the header object, and the header is returned so
        // callers can reach them.
        var header = Make<HeaderController>("Header", canvas);
        header.txtTitle = Label("Title", header.gameObject);
        header.txtMoney = Label("Money", header.gameObject);
        header.txtGold = Label("Gold", header.gameObject);
        return header;
    }

    /// <summary>The loading bar shown while the next scene loads.</summary>
    static GameObject Loading(GameObject canvas, out Image bar)
    {
        // The loading image is passed back through the out parameter so the caller can store it
        // directly in a field, as Menu does with filledProcess.
        var panel = Obj("Loading", canvas, false);
        bar = Make<Image>("LoadingBar", panel);
        return panel;
    }

    static void Menu()
    {
        Make<AdmobManager>("AdmobManager");
        Make<AnimatorManager>("AnimatorManager");
        var canvas = Common();
        Header(canvas);
        var ui = Make<UiManager>("UiManager", canvas);
        ui.fadePanel = Loading(canvas, out ui.filledProcess);

        ui.homePanel = Obj("Home", canvas, false);
        var title = ui.homePanel.AddComponent<MainMenuScript>();
        title.speed = 1;
        title.titleImage = Make<Image>("TitleImage", ui.homePanel, false).gameObject;
        // Makes eight title letters, each a child of TitleImage with a TitleChar on it. Item i of
        // titleCahrs lines up with item i of titleCahrPositions.
        title.titleCahrs = Enumerable.Range(0, 8).Select(i =>
        {
            var letter = Make<SpriteRenderer>("TitleLetter" + i, title.titleImage, false);
            letter.gameObject.AddComponent<TitleChar>();
            return letter;
        }).ToArray();
        // Each place has x = i * 0.6 - 2.1, so letter 0 sits at -2.1 and letter 7 at 2.1. This
        // centres the row on 0, at height 3.
        title.titleCahrPositions = Enumerable.Range(0, 8).Select(i => Obj("TitleLetterPlace" + i, title.titleImage, new Vector3(i * 0.6f - 2.1f, 3f, 0)).transform).ToArray();
        title.leftLight = Make<Image>("LeftHeadlight", ui.homePanel, false).gameObject;
        title.rightLight = Make<Image>("RightHeadlight", ui.homePanel, false).gameObject;
        Button(Obj("Play", ui.homePanel), ui.OnHomeToPlayAnim);
        Button(Obj("Settings", ui.homePanel), ui.OnHomeToSettingsAnim);
        Button(Obj("Store", ui.homePanel), ui.OnHomeToStoreAnim);
        // The profile panel is opened with true here and closed with false by ProfileBack.
        Button(Obj("Profile", ui.homePanel), () => ui.OnProfilePanel(true));
        Button(Obj("Cars", ui.homePanel), ui.OnCarsButton);

        ui.settingsPanel = Obj("SettingsPanel", canvas, false);
        Button(Obj("SettingsBack", ui.settingsPanel), ui.OnSettingsBack);

        ui.storePanel = Store(canvas, ui.OnBack);
        // StorePanel is added after Store returns, because the two tab buttons are wired to its
        // methods.
        var store = ui.storePanel.AddComponent<StorePanel>();
        Button(Obj("CashTab", ui.storePanel), store.OnCashClicked);
        Button(Obj("GoldTab", ui.storePanel), store.OnGoldClicked);

        ui.profilePanel = Obj("ProfilePanel", canvas, false);
        ui.profilePanel.AddComponent<ProfileDataHandler>();
        Button(Obj("ProfileBack", ui.profilePanel), () => ui.OnProfilePanel(false));

        ui.citySelectionPanel = Obj("CitySelectionPanel", canvas, false);
        string[] cities = { "Mumbai", "LosAngeles", "Dubai" };
        for (int i = 0; i < 3; i++)
        {
            var city = Make<CitySelection>(cities[i], ui.citySelectionPanel);
            // City ids count from 1, so Mumbai is 1, LosAngeles 2 and Dubai 3.
            city.cityId = i + 1;
            city.image = city.gameObject.AddComponent<Image>();
            Button(city.gameObject, city.OnClick);
        }
        Button(Obj("CityBack", ui.citySelectionPanel), ui.OnBack);

        ui.roundSelectionPanel = Obj("RoundSelectionPanel", canvas, false);
        var rounds = ui.roundSelectionPanel.AddComponent<RoundSelectionScript>();
        rounds.cityTitle = Label("CityTitle", ui.roundSelectionPanel);
        rounds.roundPanelParent = Obj("Rounds", ui.roundSelectionPanel, false);
        string[] roundNames = { "CupRoundButton", "KnockoutRoundButton", "TimeTrialRoundButton", "PinkSlipRoundButton" };
        for (int i = 0; i < 4; i++)
        {
            var round = Make<RoundScript>(roundNames[i], rounds.roundPanelParent);
            // Round ids count from 0 in the order of roundNames: 0 cup, 1 knockout, 2 time trial,
            // 3 pink slip. This is the same order Globals.roundId uses.
            round.roundID = i;
            round.textPer = Label("Percent", round.gameObject);
            Button(round.gameObject, round.SelectRoundBtn);
        }
        Button(Obj("RoundBack", ui.roundSelectionPanel), ui.OnBack);

        // This must be set before the LevelPanel calls, because LevelPanel builds under
        // ui.newSubPanel. It sits inside the round selection panel rather than on the canvas.
        ui.newSubPanel = Obj("Levels", ui.roundSelectionPanel, false);
        var levels = ui.newSubPanel.AddComponent<LevelHandler>();
        levels.level_3_panel = LevelPanel(ui, "Levels3", 3, out levels.level_3_panel_animations);
        levels.level_5_panel = LevelPanel(ui, "Levels5", 5, out levels.level_5_panel_animations);
        levels.level_7_panel = LevelPanel(ui, "Levels7", 7, out levels.level_7_panel_animations);
        levels.cup_Panle = Obj("Trophies", ui.newSubPanel);
        // Each trophy gets a Count label, but these labels are not stored in any field.
        foreach (var trophy in new[] { "GoldTrophies", "SilverTrophies", "BronzeTrophies" }) Label("Count", Obj(trophy, levels.cup_Panle));

        ui.infoPopup = Popup("InfoPopup", canvas, ui.OnClickPopupContinue);
        ui.itemUnlockPopup = Popup("UnlockPopup", canvas, ui.OnClickItemUnlockPopupContinue);

        ui.enterNamePanel = Obj("EnterName", canvas, false);
        var names = ui.enterNamePanel.AddComponent<FlagSelectionController>();
        names.enterNameField = Make<InputField>("NameField", ui.enterNamePanel);
        // The 28 flag sprites match the 28 country buttons made below, whose flagId runs from 0 to
        // 27, so the two counts must change together.
        names.flags = Sprites("flag", 28);
        names.currentFlag = Make<Image>("Flag", ui.enterNamePanel);
        Button(names.currentFlag.gameObject, names.OnCountrySelectButton);
        names.countryName = Label("Country", ui.enterNamePanel);
        names.enterValidNameMsg = Label("EnterValidName", ui.enterNamePanel, "Please enter a valid name").gameObject;
        // The valid name message starts out hidden.
        names.enterValidNameMsg.SetActive(false);
        Button(Obj("SaveName", ui.enterNamePanel), names.SaveName);
        names.countrySelctionPanel = Obj("Countries", ui.enterNamePanel, false);
        for (int i = 0; i < 28; i++)
        {
            var flag = Make<FlagController>("Country" + i, names.countrySelctionPanel);
            flag.flagId = i;
            flag.flagImage = flag.gameObject.AddComponent<Image>();
            flag.countryName = Label("Name", flag.gameObject);
            Button(flag.gameObject, flag.SaveFlagId);
        }
        Button(Obj("CountriesBack", names.countrySelctionPanel), names.OnHideCountry);
    }

    /// <summary>A level list: one button a level, each showing its lock, rank and trophy.</summary>
    static GameObject LevelPanel(UiManager ui, string name, int count, out Animator[] animations)
    {
        // The panel is a child of ui.newSubPanel, so that field must already be set.
        var panel = Obj(name, ui.newSubPanel, false);
        animations = new Animator[count];
        for (int i = 0; i < count; i++)
        {
            // Object names count from 1 ("Level1"), while levelId counts from 0.
            var level = Make<SubLevelHandler>("Level" + (i + 1), panel);
            level.levelId = i;
            level.bGObject = Make<Image>("Background", level.gameObject).gameObject;
            level.rank_Text = Label("Rank", level.gameObject).gameObject;
            Label("Suffix", level.rank_Text);
            level.cupObject = Make<Image>("Cup", level.gameObject, false).gameObject;
            animations[i] = level.gameObject.AddComponent<Animator>();
            // A C# for loop shares one variable across iterations, so each button needs its own
            // copy. If the lambda captured i directly, with count 3 every button would pass 3 once
            // the loop had finished.
            int levelId = i;
            Button(level.gameObject, () => ui.OnClickSubLevel(levelId));
        }
        return panel;
    }

    static InfoPopupHandler Popup(string name, GameObject canvas, System.Action onContinue)
    {
        var popup = Make<InfoPopupHandler>(name, canvas, false);
        popup.title = Label("Title", popup.gameObject);
        popup.info = Label("Info", popup.gameObject);
        // The continue button is named after the popup, for example "InfoPopupContinue".
        Button(Obj(name + "Continue", popup.gameObject), onContinue);
        return popup;
    }
}
