/*
 * Builds four garage scenes in code: car selection, service, part upgrades, and paint and rim
 * customisation. Each builder starts from Common and Header and adds one controller component per
 * job. It then creates panels, labels and buttons, stores them in that controller's fields, and
 * wires each button's click to a controller method. Some objects are held by two scripts at once,
 * such as the stats labels and the selection store panel, so a change made through either shows in
 * both. Panels that scripts open later start inactive.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Layout;

/// <summary>The garage scenes: car selection, service, R&amp;D upgrades and customisation.</summary>
public static partial class Scenes
{
    /// <summary>Five cars in a diagonal row, as CarSelectionCamera steps along it.</summary>
    static GameObject[] Cars(string prefix, GameObject parent = null, bool active = true)
    {
        // Car i sits at (-1.6i, 0, -3.1i), so Car0 is at the origin and Car4 at (-6.4, 0, -12.4).
        // The cars are roots unless a parent is given.
        var cars = Enumerable.Range(0, 5).Select(i => Obj(prefix + i, parent, new Vector3(-1.6f * i, 0, -3.1f * i))).ToArray();
        // Obj makes each car active first; SetActive then applies the requested state.
        foreach (var car in cars) car.SetActive(active);
        return cars;
    }

    /// <summary>The not-enough-money or gold popup, with its go-to-store and close buttons.</summary>
    static GameObject NotEnough(GameObject canvas, out Text title, out Text description, string toStore, System.Action onStore, string close, System.Action onClose)
    {
        // The popup starts hidden. Its title and description come back through out parameters, so
        // each caller can store them straight into its own fields.
        var popup = Obj("NotEnoughPopup", canvas, false);
        title = Label("Title", popup);
        description = Label("Description", popup);
        // The caller names both buttons, since scenes differ: Continue or Purchase, Cancel or
        // Close.
        Button(Obj(toStore, popup), onStore);
        Button(Obj(close, popup), onClose);
        return popup;
    }

    static GameObject Store(GameObject canvas, System.Action onBack)
    {
        // A hidden store holding only a back button, whose handler belongs to the calling scene's
        // controller.
        var store = Obj("StorePanel", canvas, false);
        Button(Obj("StoreBack", store), onBack);
        return store;
    }

    static void CarSelection()
    {
        var canvas = Common();
        Header(canvas);
        // The main camera carries both the selection view and swipe input. It starts at (0, 0,
        // -6), the same point as CarPositionEnd below.
        var view = Camera.main.gameObject.AddComponent<CarSelectionCamera>();
        Camera.main.gameObject.AddComponent<SwipeDetection>();
        Camera.main.transform.position = new Vector3(0, 0, -6);
        var controller = Make<CarSelectionController>("CarSelection", canvas);
        var delivery = Make<CarDeliveryController>("Delivery", canvas);
        // One selection controller is held by both the view and delivery, and delivery also holds
        // the view.
        view.carSelectionController = delivery.carSelectionController = controller;
        delivery.carSelectionCamera = view;
        // Loading returns the fade panel and hands its fill image back through view.filledProcess.
        view.fadePanel = Loading(canvas, out view.filledProcess);
        view.allCarsList = List(Cars("Car"));
        view.carPositionEnd = List(new[] { Obj("CarPositionEnd", null, new Vector3(0, 0, -6)) });

        var stats = Make<PropertyInfoScript>("Stats", canvas);
        // Each stat label is one Text held by both the view and the stats script.
        view.speedText = stats.speedText = Label("Speed", stats.gameObject);
        view.gripText = stats.gripText = Label("Grip", stats.gameObject);
        view.sText = stats.sText = Label("Time", stats.gameObject);
        view.ftText = stats.ftText = Label("Distance", stats.gameObject);

        controller.lockImage = Make<Image>("Locked", canvas, false);
        controller.bottomPanel = Obj("CarMenu", canvas, false);
        // Go is kept on the controller as raceButton, but its click calls the view's
        // OnGoButtonClicked. The three buttons after it call the view's Load handlers.
        controller.raceButton = Button(Obj("Go", controller.bottomPanel), view.OnGoButtonClicked);
        Button(Obj("Service", controller.bottomPanel), view.LoadService);
        Button(Obj("Upgrade", controller.bottomPanel), view.LoadUpgrade);
        Button(Obj("Customize", controller.bottomPanel), view.LoadCarCustomization);
        controller.buyNowPanel = Obj("BuyPanel", canvas, false);
        controller.buyNowPriceText = Label("Price", controller.buyNowPanel);
        // BuyNow is stored on the view, while its click calls the controller's BuyCar.
        view.buyNowButton = Button(Obj("BuyNow", controller.buyNowPanel), controller.BuyCar);

        // The service and upgrade progress panels start hidden. Each has a time label and a skip
        // button, with the skip's gold price in a separate label.
        controller.servicePanel = Obj("ServiceRunning", canvas, false);
        controller.txtServiceTime = Label("ServiceTime", controller.servicePanel);
        controller.serviceProcessBar = Make<Image>("ServiceBar", controller.servicePanel);
        Button(Obj("SkipService", controller.servicePanel), controller.OnInstantService);
        controller.txtServiceGold = Label("SkipServiceGold", controller.servicePanel);
        controller.upgradePanel = Obj("UpgradeRunning", canvas, false);
        controller.txtUpgradeTime = Label("UpgradeTime", controller.upgradePanel);
        Button(Obj("SkipUpgrade", controller.upgradePanel), controller.OnSkipUpgrade);
        controller.txtUpgradeGold = Label("SkipUpgradeGold", controller.upgradePanel);
        // This upgrades label sits in the car menu, not in the upgrade panel.
        controller.txtUpgradeMessage = Label("Upgrades", controller.bottomPanel);

        delivery.deleverCarPanel = Obj("DeliveryRunning", canvas, false);
        delivery.txtDeliveryTime = Label("DeliveryStatus", delivery.deleverCarPanel);
        delivery.txtDeliveryCoin = Label("DeliveryTime", delivery.deleverCarPanel);
        // The currency label is stored as its GameObject rather than its Text.
        delivery.rsText = Label("Currency", delivery.deleverCarPanel, "S$").gameObject;
        // The skip button's object is kept so that its gold label can be made inside it.
        delivery.skipButton = Obj("SkipDelivery", delivery.deleverCarPanel);
        Button(delivery.skipButton, delivery.OnSkipDelivery);
        delivery.txtDeliverySkipGold = Label("SkipDeliveryGold", delivery.skipButton);

        var purchase = Make<PurchaseCarPanelScript>("PurchasePopup", canvas, false);
        controller.PurchaseCarPopUpPanel = purchase.gameObject;
        purchase.carSelectionController = controller;
        purchase.carSelectionCamera = view;
        purchase.panelTitleText = Label("Title", purchase.gameObject);
        purchase.panelMsgText = Label("Message", purchase.gameObject);
        purchase.purchaseCarButtons = Obj("PurchaseButtons", purchase.gameObject);
        // In the purchase popup, Buy starts the delivery. Cancel, and the hidden delivered-state
        // Ok button, both call OnBackButton.
        delivery.deliveryButton = Button(Obj("Buy", purchase.purchaseCarButtons), delivery.OnClickDelivery);
        Button(Obj("Cancel", purchase.purchaseCarButtons), purchase.OnBackButton);
        purchase.deliverdCarButtons = Obj("DeliveredButtons", purchase.gameObject, false);
        Button(Obj("Ok", purchase.deliverdCarButtons), purchase.OnBackButton);

        // The popup's title and description are written straight into the delivery controller's
        // fields.
        delivery.notEnoughPopup = NotEnough(canvas, out delivery.titleText, out delivery.descriptionText,
            "NotEnoughContinue", delivery.OnContinueClicked, "NotEnoughCancel", delivery.OnCancelClicked);
        // One store panel is held by both the view and delivery; its back button calls the view's
        // OnStoreBack.
        view.storePanel = delivery.storePanel = Store(canvas, view.OnStoreBack);
        Button(Obj("Store", canvas), view.OnStoreClicked);
        Button(Obj("Next", canvas), view.OnMoveRight);
        Button(Obj("Previous", canvas), view.OnMoveLeft);
        Button(Obj("Back", canvas), view.ClickOnBackButton);
    }

    /// <summary>Speed, time, distance and grip bars, with the preview of what a change brings.</summary>
    static CarDetailController Details(GameObject canvas)
    {
        return Make<CarDetailController>("CarDetails", canvas);
    }

    static void CarService()
    {
        var canvas = Common();
        Header(canvas);
        var barsParent = Obj("ServicePercent", canvas);
        // Twenty-five bars named Bar1 to Bar25, each an Image with a ServiceBar added.
        // FillingService receives them in that order.
        var bars = Enumerable.Range(0, 25).Select(i => Make<Image>("Bar" + (i + 1), barsParent).gameObject.AddComponent<ServiceBar>()).ToArray();
        var filling = Make<FillingService>("ServiceFilling", canvas);
        filling.bars = bars;
        var service = Make<ServiceController>("Service", canvas);
        service.fillingService = filling;
        service.carDetailController = Details(canvas);
        // Service builds its own fresh set of five cars, all inactive.
        service.allCarList = List(Cars("Car", null, false));
        service.fadePanel = Loading(canvas, out service.filledProcess);
        service.txtServiceStatus = Label("Status", canvas, "SERVICE");
        service.statusMessage = Label("StatusMessage", canvas, "Servicing keeps your car at its best");
        service.serviceDetail = Obj("ServiceDetail", canvas);
        service.txtServiceTime = Label("ServiceTime", service.serviceDetail);
        service.requiredTimeLable = Label("RequiredTime", canvas, "Service costs").gameObject;
        service.rsText = Label("Currency", canvas, "S$").gameObject;
        service.txtServiceCoin = Label("ServicePrice", canvas);
        // Button reuses an existing Button component or adds one, so the ServiceButton image gets
        // a Button on the same object.
        service.serviceButton = Button(Make<Image>("ServiceButton", canvas).gameObject, service.OnClickService);
        // The skip button starts hidden, and its gold label is a child of it, so the label shows
        // only when the button does.
        service.skipButton = Obj("SkipService", canvas, false);
        Button(service.skipButton, service.OnSkipService);
        service.txtServiceSkipGold = Label("SkipServiceGold", service.skipButton);
        service.notEnoughPopup = NotEnough(canvas, out service.notEnoughLabel, out service.notEnoughText,
            "NotEnoughContinue", service.OnContinueClick, "NotEnoughCancel", service.OnNotEnoughCancel);
        // The store's back button calls OnInappBack.
        service.inappPanel = Store(canvas, service.OnInappBack);
        Button(Obj("Back", canvas), service.ClickOnBackButton);
    }

    static void UpgradeCars()
    {
        var canvas = Common();
        Header(canvas);
        var stats = Make<PropertyInfoScript>("Stats", canvas);
        var upgrades = Make<UpgradeManager>("Upgrades", canvas);
        upgrades.carDetailController = Details(canvas);
        upgrades.fadePanel = Loading(canvas, out upgrades.filledProcess);
        upgrades.mainPanel = Obj("Parts", canvas);
        string[] parts = { "Engine", "Brake", "Tyre" };
        // The array has room for four stage rows, but it is filled only by the loop further down.
        // The part buttons read it when clicked, and by then all four rows exist.
        var rows = new UpgradePartDetail[4];
        for (int i = 0; i < 3; i++)
        {
            var part = Make<UpgradeTimerData>(parts[i], upgrades.mainPanel);
            // partIds is 0 for Engine, 1 for Brake and 2 for Tyre.
            part.partIds = i;
            part.txtUpgradeTime = Label("Stages", part.gameObject);
            // A copy of i is captured because a lambda closing over the for loop's own i would see
            // 3 by the time any click runs.
            int id = i;
            // The part's button also shows as many stage rows as the part has stages (the engine four, the others three).
            Button(part.gameObject, () =>
            {
                // Rows are shown or hidden before OnClickPart is called. With four levels every
                // row shows; with three, Stage4 (level 3) is hidden.
                foreach (var row in rows) row.gameObject.SetActive(row.level < UpgradeData.GetNumOfLevel(id));
                upgrades.OnClickPart(id);
            });
        }
        upgrades.subPanel = Obj("Stages", canvas, false);
        // The rows sit in Content, inside the StageList scroll view, inside the hidden Stages
        // panel.
        var content = Obj("Content", Make<UpgradeScrollView>("StageList", upgrades.subPanel).gameObject);
        for (int level = 0; level < rows.Length; level++)
        {
            // Rows Stage1 to Stage4 carry levels 0 to 3, which match their index in rows.
            var row = Make<UpgradePartDetail>("Stage" + (level + 1), content);
            row.level = level;
            rows[level] = row;
            // Each row's four states are separate hidden children: Locked, Available, Running and
            // Complete.
            row.lockPanel = Obj("Locked", row.gameObject, false);
            row.upgradePanel = Obj("Available", row.gameObject, false);
            row.upgradePrice = Label("Price", row.upgradePanel);
            row.upgradeTimeText = Label("Time", row.upgradePanel);
            Button(Obj("Research", row.upgradePanel), row.OnClickUpgrade);
            // Instant in the available state and Finish in the running state both call
            // OnInstantUpgrade.
            Button(Obj("Instant", row.upgradePanel), row.OnInstantUpgrade);
            row.iUpgradePrice = Label("InstantGold", row.upgradePanel);
            row.runningUpgradePanel = Obj("Running", row.gameObject, false);
            row.txtUpgradeTime = Label("TimeLeft", row.runningUpgradePanel);
            row.upgradeProcessBar = Make<Image>("Progress", row.runningUpgradePanel);
            Button(Obj("Finish", row.runningUpgradePanel), row.OnInstantUpgrade);
            row.upgradeCompletePanel = Make<Image>("Complete", row.gameObject, false).gameObject;
        }
        upgrades.notEnoughPopup = NotEnough(canvas, out upgrades.titleText, out upgrades.descriptionText,
            "NotEnoughPurchase", upgrades.OnPurchaseClicked, "NotEnoughCancel", upgrades.OnCancelClicked);
        upgrades.storePanel = Store(canvas, upgrades.OnStoreBack);
        Button(Obj("Store", canvas), upgrades.OnStoreClicked);
        Button(Obj("Back", canvas), upgrades.LoadCarSelection);
    }

    /// <summary>Five paint or rim buttons, each with its image as first child.</summary>
    static RimHandler[] Choices(string name, GameObject panel, bool rims, System.Action<int> onSelect)
    {
        return Enumerable.Range(0, 5).Select(i =>
        {
            // The picture is made before anything else on the choice, so it is child 0, where the
            // paint palette below looks for it.
            var choice = Make<RimHandler>(name + i, panel);
            Make<Image>("Picture", choice.gameObject);
            choice.rimId = i;
            choice.IsRim = rims;
            choice.purchasedSymbol = Make<Image>("Bought", choice.gameObject, false).gameObject;
            // i is the parameter of Select, not a shared loop variable, so each button passes its
            // own index, 0 to 4.
            Button(choice.gameObject, () => onSelect(i));
            return choice;
        }).ToArray();
    }

    static void CarCustomization()
    {
        var canvas = Common();
        Header(canvas);
        var custom = Make<CarCustomization>("Customization", canvas);
        custom.fadePanel = Loading(canvas, out custom.filledProcess);
        custom.allCarList = List(Cars("Car", null, false));
        // Each car gets a Body child with a MeshRenderer; these are listed as Renderers in car
        // order.
        custom.allCarRenderers = List(custom.allCarList.Select(car => Make<MeshRenderer>("Body", car)).Cast<Renderer>());
        foreach (var car in custom.allCarList)
        {
            // Every car carries an active official rim set and five hidden rim sets, RimSet0 to
            // RimSet4.
            var wheels = car.AddComponent<CarHandler>();
            wheels.officialRim = Make<Image>("OfficialRimSet", car).gameObject;
            wheels.rims = Enumerable.Range(0, 5).Select(i => Make<Image>("RimSet" + i, car, false).gameObject).ToArray();
        }
        // Each name must match a public field of CarCustomization exactly, because GetField looks
        // it up by name. Each field gets five blank sprites, named after the field with 0 to 4
        // appended.
        foreach (var list in new[] { "rimTexturesAudi", "rimTexturesCamero", "rimTexturesDodge", "rimTexturesJaguar", "rimTexturesMastang", "rimTexturesOfficial" })
            typeof(CarCustomization).GetField(list).SetValue(custom, List(Sprites(list, 5)));

        custom.mainPanel = Obj("Main", canvas);
        Button(Obj("Paint", custom.mainPanel), custom.OnCLickPaint);
        Button(Obj("Rims", custom.mainPanel), custom.OnCLickRim);

        custom.colorPanel = Obj("PaintPanel", canvas, false);
        custom.colorPatternSelection = Obj("PaintKinds", custom.colorPanel, false);
        Button(Obj("OfficialPaints", custom.colorPatternSelection), custom.OnClickOfficialColor);
        Button(Obj("MorePaints", custom.colorPatternSelection), custom.OnClickMoreColor);
        custom.officialColorSlectionPanel = Obj("OfficialPaintPanel", custom.colorPanel, false);
        custom.officialColorButton = Make<Image>("OfficialPaint", custom.officialColorSlectionPanel);
        Button(custom.officialColorButton.gameObject, custom.OnClickOfficialColorButton);
        custom.moreColorSelectionPanel = Obj("MorePaintPanel", custom.colorPanel, false);
        custom.colorHandlers = Choices("Paint", custom.moreColorSelectionPanel, false, custom.OnSelectColor);
        var palette = custom.moreColorSelectionPanel.AddComponent<ClassicColorPanelScript>();
        // The palette's button images are the pictures inside the five paint choices, taken as
        // each choice's first child.
        palette.colourButtonList = List(custom.colorHandlers.Select(h => h.transform.GetChild(0).GetComponent<Image>()));
        palette.officalColourButton = custom.officialColorButton;
        // The price button starts hidden and holds its gold label.
        custom.colorPriceButton = Obj("PaintPrice", custom.moreColorSelectionPanel, false);
        Button(custom.colorPriceButton, custom.OnClickColorPriceButton);
        custom.colorPriceText = Label("Gold", custom.colorPriceButton);

        custom.rimPanel = Obj("RimPanel", canvas, false);
        custom.rimPatternSelection = Obj("RimKinds", custom.rimPanel, false);
        Button(Obj("OfficialRims", custom.rimPatternSelection), custom.OnClickOfficialRim);
        Button(Obj("MoreRims", custom.rimPatternSelection), custom.OnClickMoreRim);
        custom.officialRimSlectionPanel = Obj("OfficialRimPanel", custom.rimPanel, false);
        // The official rim is a plain object with a picture child, not a RimHandler like the five
        // other choices.
        custom.officeialRimtexture = Obj("OfficialRim", custom.officialRimSlectionPanel);
        Make<Image>("Picture", custom.officeialRimtexture);
        Button(custom.officeialRimtexture, custom.OnClickOfficialRimButton);
        custom.moreRimSelectionPanel = Obj("MoreRimPanel", custom.rimPanel, false);
        custom.rimHandlers = Choices("Rim", custom.moreRimSelectionPanel, true, custom.OnSelectRim);
        custom.rimPriceButton = Obj("RimPrice", custom.moreRimSelectionPanel, false);
        Button(custom.rimPriceButton, custom.OnClickRimPriceButton);
        custom.rimPriceText = Label("Gold", custom.rimPriceButton);

        custom.notEnoughPopup = NotEnough(canvas, out custom.titleText, out custom.descriptionText,
            "NotEnoughPurchase", custom.OnPurchaseClicked, "NotEnoughClose", custom.OnCloseClicked);
        custom.storePanel = Store(canvas, custom.OnStoreBack);
        Button(Obj("Store", canvas), custom.OnStoreClicked);
        // SubBack calls the controller's OnSubBack, while Back calls its LoadCarSelection.
        Button(Obj("SubBack", canvas), custom.OnSubBack);
        Button(Obj("Back", canvas), custom.LoadCarSelection);
    }
}
