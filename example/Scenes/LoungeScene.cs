/*
 * Builds the lounge scene in code. It creates a LoungeController with its four popups, the
 * background and the fighter. It then builds a canvas with two wallets, the energy bar, two audio
 * toggles, two tooltips, an energy drink purchase, and four menu buttons that each enter a
 * LoungeScreen. The screens are built by helpers that add controllers, make prefab list entries
 * and wire controller events to the list and detail UI. One ShowErrorPopup receives errors from
 * both the training centre and the opponent list. The gold wallet's CoinShopOpener is also opened
 * when the energy drink purchase reports not enough money.
 */
using EvneTec.ForgingFighters.Ads;
using EvneTec.ForgingFighters.Battle;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.Energy;
using EvneTec.ForgingFighters.Lounge;
using EvneTec.ForgingFighters.Market.UI;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.Notification;
using EvneTec.ForgingFighters.Notification.UI;
using EvneTec.ForgingFighters.OfflineBattles;
using EvneTec.ForgingFighters.OfflineBattles.UI;
using EvneTec.ForgingFighters.OpponentList;
using EvneTec.ForgingFighters.OpponentList.UI;
using EvneTec.ForgingFighters.Shop;
using EvneTec.ForgingFighters.Store;
using EvneTec.ForgingFighters.Timer;
using EvneTec.ForgingFighters.TrainingCenter;
using EvneTec.ForgingFighters.UI;
using EvneTec.Infra.UI.Popup;
using EvneTec.Infra.UI.Tooltip;
using EvneTec.Infra.Util;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.Example.Scenes
{
    /// <summary>
    /// The lounge: the fighter, the wallet, energy, audio options, tooltips, the energy drink, and
    /// the training centre, opponent list, offline battles and shop screens.
    /// </summary>
    internal static class LoungeScene
    {
        public static void Build()
        {
            var lounge = Ui.Go("Lounge").AddComponent<LoungeController>();
            // The four popups are built as prefabs before any scene object and handed to the
            // LoungeController's fields.
            lounge.OfflineCoinsPopup = OfflineCoinsPopup();
            lounge.BetaAgreementPopup = BetaAgreementPopup();
            lounge.BetaRewardPopup = BetaRewardPopup();
            lounge.UnfinishedBattlePopup = UnfinishedBattlePopup();
            // Reuses the fighter creation background with the same "lounge" scope and count 1.
            FighterCreationScene.Background("lounge", 1);
            Ui.Go("Fighter").AddComponent<LoungeFighter>();

            var canvas = Ui.Go("Canvas");
            // This one error popup component is passed to both the training centre and the
            // opponent list, which route their OnError events to it.
            var errors = canvas.AddComponent<ShowErrorPopup>();
            // The Coins wallet is only displayed. The Gold wallet's object also gets a
            // CoinShopOpener and a Button that opens the coin shop.
            Wallet("Coins", canvas, CurrencyType.COINS);
            var gold = Wallet("Gold", canvas, CurrencyType.XCOINS).gameObject;
            var coinShop = gold.AddComponent<CoinShopOpener>();
            // The popup is assigned by the field name "Popup" through Set.
            coinShop.Set("Popup", CoinShopPopup());
            gold.AddComponent<Button>().onClick.AddListener(coinShop.OpenPopup);
            Energy(canvas);
            Audio("MuteMusic", canvas, AudioToggle.AudioType.Music);
            Audio("MuteSounds", canvas, AudioToggle.AudioType.SoundEffects);

            var reputation = Ui.Add<ShowTooltip>("ReputationInfo", canvas);
            reputation.Text = "Win battles to gain reputation and climb the ranks.";
            reputation.Side = TooltipDetailSide.TopLeft;
            // The reputation tooltip shows a plain text at the TopLeft side. The energy tooltip
            // instead uses a tooltip prefab and plays a sound. Both open from a Button click.
            reputation.gameObject.AddComponent<Button>().onClick.AddListener(reputation.Show);
            var energyInfo = Ui.Add<ShowComplexTooltip>("EnergyInfo", canvas);
            energyInfo.Tooltip = Assets.TooltipPrefab<Tooltip>("EnergyTooltip", "Fights and training cost energy; it refills over time.");
            energyInfo.Sound = Art.Clip("sfx/tooltip");
            energyInfo.gameObject.AddComponent<Button>().onClick.AddListener(energyInfo.Show);

            var drink = Ui.Add<PurchaseVirtualGoodButton>("EnergyDrink", canvas);
            // The drink is identified by the shortcode "ENERGY_DRINK" and paid in COINS.
            drink.Shortcode = "ENERGY_DRINK";
            drink.CurrencyType = CurrencyType.COINS;
            drink.NameLabel = Ui.Text("Name", drink.gameObject);
            drink.DescriptionLabel = Ui.Text("Description", drink.gameObject);
            drink.PriceButton = Ui.Add<PriceButton>("Buy", drink.gameObject);
            drink.PriceButton.Label = Assets.PriceLabel("Price", drink.PriceButton.gameObject);
            drink.PriceButton.onClick.AddListener(drink.Purchase);
            // A failed purchase for lack of money opens the same coin shop popup as tapping the
            // gold wallet.
            drink.OnNotEnoughMoney.AddListener(coinShop.OpenPopup);

            // The screens must exist before Menu is called, because each menu button is bound to
            // its screen's Enter method.
            var training = TrainingCenter(canvas, errors);
            var opponents = OpponentList(canvas, errors);
            var battles = OfflineBattles(canvas);
            var shop = Shop(canvas);
            // Only the Train and Shop buttons get a notification badge. Opponents and Battles pass
            // null and get a plain button.
            Menu("Train", canvas, training, NotificationType.TrainingCenter);
            Menu("Opponents", canvas, opponents, null);
            Menu("Battles", canvas, battles, null);
            Menu("Shop", canvas, shop, NotificationType.Shop);
        }

        /// <summary>
        /// Builds a currency display for one currency type with a value label named "Amount"; the
        /// caller decides whether it is also clickable.
        /// </summary>
        private static CoinsButton Wallet(string name, GameObject parent, CurrencyType currency)
        {
            var wallet = Ui.Add<CoinsButton>(name, parent);
            wallet.Currency = currency;
            wallet.Label = Assets.ValueLabel("Amount", wallet.gameObject);
            return wallet;
        }

        /// <summary>
        /// The energy bar with its refill countdown; the countdown's end checks the energy.
        /// </summary>
        private static void Energy(GameObject parent)
        {
            var bar = Ui.Add<EnergyUI>("Energy", parent);
            bar.Fill = Ui.Image("Fill", bar.gameObject, "ui/energy_fill");
            bar.Set("Label", Ui.Text("Value", bar.gameObject));
            bar.Format = "{0}";
            bar.Controller = bar.gameObject.AddComponent<EnergyController>();
            var refill = Ui.Add<TimerUI>("Refill", bar.gameObject);
            // TimerUI's text is assigned through Set with the field name "_label".
            refill.Set("_label", refill.gameObject.AddComponent<TextMeshProUGUI>());
            // The chained assignment gives one TimerController to both the countdown display and
            // the energy bar.
            refill.Timer = bar.Timer = refill.gameObject.AddComponent<TimerController>();
        }

        private static void Audio(string name, GameObject parent, AudioToggle.AudioType type)
        {
            // Each audio toggle gets its own Toggle component on its object. The type decides
            // whether it covers music or sound effects.
            var audio = Ui.Add<AudioToggle>(name, parent);
            audio.Type = type;
            audio.Toggle = audio.gameObject.AddComponent<Toggle>();
        }

        /// <summary>
        /// A lounge button that opens a screen and, with a type, clears that notification and shows
        /// its badge.
        /// </summary>
        private static void Menu(string name, GameObject parent, LoungeScreen screen, NotificationType? type)
        {
            var button = Ui.Button(name, parent, screen.Enter, name);
            // A null type ends here, leaving a button that only enters the screen.
            if (type == null)
                return;
            var badge = button.gameObject.AddComponent<NotificationComponent>();
            badge.Type = type.Value;
            // The badge image is a child of the button and starts hidden. TurnOff is added as a
            // further click listener on the same button that enters the screen.
            badge.Icon = Ui.Image("Badge", button.gameObject, "icons/badge").transform;
            badge.Icon.gameObject.SetActive(false);
            badge.Sound = Art.Clip("sfx/notification");
            button.onClick.AddListener(badge.TurnOff);
        }

        private static T Screen<T>(string name, GameObject parent) where T : LoungeScreen
        {
            // Every screen built through here gets an "Exit" button labelled "Back" bound to its
            // Exit method.
            var screen = Ui.Add<T>(name, parent, false);
            Ui.Button("Exit", screen.gameObject, screen.Exit, "Back");
            return screen;
        }

        private static TrainingCenterUI TrainingCenter(GameObject parent, ShowErrorPopup errors)
        {
            var screen = Screen<TrainingCenterUI>("TrainingCenter", parent);
            screen.Controller = screen.gameObject.AddComponent<TrainingCenterController>();
            screen.Controller.OnError.AddListener(errors.ShowError);
            screen.TrainingConfirmationPopup = TrainingConfirmationPopup();
            // The completion popup gets an icon and an OK button that closes it.
            screen.TrainingCompletePopup = PopupPrefab<TrainingCompletePopup>("TrainingComplete", "Training complete!");
            screen.TrainingCompletePopup.Icon = Ui.Image("Icon", screen.TrainingCompletePopup.gameObject);
            Ui.Button("OK", screen.TrainingCompletePopup.gameObject, screen.TrainingCompletePopup.Close, "OK");

            var panel = screen.Panel = Ui.Add<TrainPanel>("Panel", screen.gameObject);
            panel.NotTrainingPanel = Ui.Go("Attributes", panel.gameObject);
            panel.Buttons = new TrainButton[4];
            // One TrainButton is made per FighterAttribute value, from 0 to 3 as cast from the
            // index. Each icon path is the value's name lowercased, so a value named Luck would
            // load "icons/luck".
            for (var i = 0; i < 4; i++)
            {
                var attribute = (FighterAttribute)i;
                var button = panel.Buttons[i] = Ui.Add<TrainButton>(attribute.ToString(), panel.NotTrainingPanel);
                button.Attribute = attribute;
                button.Icon = button.gameObject.AddComponent<Image>();
                button.Icon.sprite = Art.Sprite("icons/" + attribute.ToString().ToLower());
                button.Button = button.gameObject.AddComponent<Button>();
            }
            // The idle attribute buttons and the training-in-progress view (attribute icon and
            // remaining-time timer) are separate child objects of the panel.
            panel.TrainingPanel = Ui.Go("Training", panel.gameObject, false);
            panel.TrainingAttributeIcon = Ui.Image("Attribute", panel.TrainingPanel);
            panel.RemainingTimer = Ui.Add<TimerUI>("Remaining", panel.TrainingPanel);
            panel.RemainingTimer.Set("_label", panel.RemainingTimer.gameObject.AddComponent<TextMeshProUGUI>());
            return screen;
        }

        private static TrainingConfirmationPopup TrainingConfirmationPopup()
        {
            var popup = PopupPrefab<TrainingConfirmationPopup>("TrainingConfirmation", "Training");
            var go = popup.gameObject;
            popup.Icon = Ui.Image("Icon", go);
            // The message label starts with the format text "Train {0}?".
            popup.MessageLabel = Ui.Text("Message", go, "Train {0}?");
            popup.EnergyCost = Assets.ValueLabel("EnergyCost", go);
            popup.CoinsCost = Assets.ValueLabel("CoinsCost", go);
            popup.DelayLabel = Ui.Add<TimeLabel>("Duration", go);
            // As with TimerUI, the TimeLabel's text is assigned through Set("_label").
            popup.DelayLabel.Set("_label", popup.DelayLabel.gameObject.AddComponent<TextMeshProUGUI>());
            popup.YesButton = Ui.Button("Yes", go, popup.Close, "Yes");
            popup.NoButton = Ui.Button("No", go, popup.Close, "No");
            return popup;
        }

        private static LoungeScreen OpponentList(GameObject parent, ShowErrorPopup errors)
        {
            // The screen is a plain LoungeScreen; the OpponentListController added to its object
            // holds the behaviour.
            var screen = Screen<LoungeScreen>("OpponentList", parent);
            var controller = screen.gameObject.AddComponent<OpponentListController>();
            // Each screen that can start a battle gets its own EnterBattleComponent on its own
            // object.
            controller.EnterBattleComponent = EnterBattle(screen.gameObject);
            controller.OnError.AddListener(errors.ShowError);
            controller.ShowAdPopup = ShowAdPopup();

            // This entry is a prefab template handed to BattleList as its ElementPrefab. Its
            // labels are assigned by field name.
            var entry = Ui.Prefab("Opponent").AddComponent<OpponentListItemUI>();
            entry.Toggle = entry.gameObject.AddComponent<Toggle>();
            entry.Set("NameLabel", Ui.Text("Name", entry.gameObject));
            entry.Set("ReputationLabel", Ui.Text("Rank", entry.gameObject));
            var list = BattleList(screen.gameObject, entry);

            var details = Ui.Add<OpponentDetailsUI>("Details", screen.gameObject);
            var content = Ui.Go("Content", details.gameObject);
            details.Set("Content", content);
            // Eight labels are made under Content, each assigned to the field named label +
            // "Label". For example, "Power" goes to "PowerLabel".
            foreach (var label in new[] { "Name", "Level", "Rank", "Reputation", "Power", "Origin", "OnVictory", "OnDefeat" })
                details.Set(label + "Label", Ui.Text(label, content));
            // The details reuse the same four attribute bars as fighter creation.
            details.Set("Attributes", FighterCreationScene.Attributes(content));
            details.Set("SelectSound", Art.Clip("sfx/select"));

            // While a new list is awaited, both the list and the details are cleared. The arriving
            // list fills the list UI, and a selection is passed to both the controller and the
            // details panel.
            controller.WaitingForList.AddListener(list.ClearList);
            controller.WaitingForList.AddListener(details.Clear);
            controller.ListArrived.AddListener(list.OnListArrived);
            list.ItemSelected.AddListener(controller.Select);
            list.ItemSelected.AddListener(details.OnOpponentSelected);
            Ui.Button("Refresh", screen.gameObject, controller.ForceRefresh, "Refresh");
            Ui.Button("Fight", screen.gameObject, controller.EnterBattle, "Fight!");
            return screen;
        }

        private static ShowAdPopup ShowAdPopup()
        {
            // A null title skips the Title text in PopupPrefab; this popup carries its own
            // TitleLabel instead.
            var popup = PopupPrefab<ShowAdPopup>("ShowAd", null);
            var go = popup.gameObject;
            popup.TitleLabel = Ui.Text("Title", go);
            popup.MessageLabel = Ui.Text("Message", go);
            // The adjectives are held in a StringListData created in memory with three entries,
            // not loaded as an asset.
            popup.AdAdjectives = ScriptableObject.CreateInstance<StringListData>();
            popup.AdAdjectives.Items = new[] { "short", "amazing", "hilarious" };
            var ad = go.AddComponent<AdComponent>();
            // The ad component reports finishing or failing back to the popup. The Watch button
            // starts the ad.
            ad.OnAdFinished.AddListener(popup.OnAdFinished);
            ad.OnAdFailed.AddListener(popup.OnAdFailed);
            Ui.Button("Watch", go, ad.ShowAd, "Watch ad");
            Ui.Button("Close", go, popup.Close, "No, thanks");
            return popup;
        }

        private static LoungeScreen OfflineBattles(GameObject parent)
        {
            var screen = Screen<LoungeScreen>("OfflineBattles", parent);
            // Unlike the opponent list, this screen has no details panel and no error routing. The
            // list is cleared through ListCleared rather than WaitingForList.
            var controller = screen.gameObject.AddComponent<OfflineBattleListController>();
            controller.EnterBattleComponent = EnterBattle(screen.gameObject);

            var entry = Ui.Prefab("Battle").AddComponent<OfflineBattleListItemUI>();
            entry.Toggle = entry.gameObject.AddComponent<Toggle>();
            entry.Set("NameLabel", Ui.Text("Challenger", entry.gameObject));
            entry.Set("ResultLabel", Ui.Text("Result", entry.gameObject));
            // The win colour is a green and the loss colour a red-pink, given as RGB from 0 to 1.
            entry.WinColor = new Color(0.2f, 0.8f, 0.2f);
            entry.LoseColor = new Color(0.85f, 0.1f, 0.3f);
            var list = BattleList(screen.gameObject, entry);

            controller.ListArrived.AddListener(list.OnListArrived);
            controller.ListCleared.AddListener(list.ClearList);
            list.ItemSelected.AddListener(controller.Select);
            Ui.Button("Replay", screen.gameObject, controller.Replay, "Replay");
            Ui.Button("Clear", screen.gameObject, controller.Clear, "Clear");
            return screen;
        }

        private static BattleListUI BattleList(GameObject parent, BattleListItemUI entry)
        {
            // ListContent is a ToggleGroup component on the "Entries" object.
            var list = Ui.Add<BattleListUI>("List", parent);
            list.ListContent = Ui.Add<ToggleGroup>("Entries", list.gameObject);
            list.ElementPrefab = entry;
            return list;
        }

        private static EnterBattleComponent EnterBattle(GameObject go)
        {
            // Used for the opponent list, the offline battles and the unfinished battle popup,
            // each time targeting the "Battle" scene.
            var enter = go.AddComponent<EnterBattleComponent>();
            enter.BattleScene = new SceneField("Battle");
            return enter;
        }

        /// <summary>
        /// The shop: inventory, worn equipment and market as item icons (an icon opens its tooltip).
        /// </summary>
        private static LoungeScreen Shop(GameObject parent)
        {
            var screen = Screen<LoungeScreen>("ShopScreen", parent);
            var shop = screen.gameObject.AddComponent<ShopController>();
            // Inventory, equipment and market each get their own container transform on the
            // screen.
            shop.InventoryContent = Ui.Go("Inventory", screen.gameObject).transform;
            shop.EquipmentContent = Ui.Go("Equipment", screen.gameObject).transform;
            shop.MarketContent = Ui.Go("Market", screen.gameObject).transform;

            // The item icon prefab shows the item image and a gold currency image under a Content
            // child. Clicking it calls Select.
            var icon = Ui.Prefab("Item").AddComponent<ItemIcon>();
            icon.Content = Ui.Go("Content", icon.gameObject);
            icon.Icon = Ui.Image("Icon", icon.Content);
            icon.CurrencyIcon = Ui.Image("Gold", icon.Content, "icons/gold");
            icon.gameObject.AddComponent<Button>().onClick.AddListener(icon.Select);
            shop.ItemIconPrefab = icon;
            return screen;
        }

        private static CoinShopPopup CoinShopPopup()
        {
            var popup = PopupPrefab<CoinShopPopup>("CoinShop", "Coin shop");
            // Product buttons are made from the PurchaseButton prefab template and grouped under
            // "Products".
            popup.ButtonGroup = Ui.Go("Products", popup.gameObject).transform;
            var product = Ui.Prefab("Product").AddComponent<PurchaseButton>();
            product.Button = product.gameObject.AddComponent<Button>();
            product.Icon = Ui.Image("Icon", product.gameObject);
            product.TitleLabel = Ui.Text("Name", product.gameObject);
            product.AmountLabel = Ui.Text("Amount", product.gameObject);
            product.PriceLabel = Ui.Text("Price", product.gameObject);
            popup.ButtonPrefab = product;
            Ui.Button("Close", popup.gameObject, popup.Close, "Close");
            return popup;
        }

        private static OfflineCoinsPopup OfflineCoinsPopup()
        {
            var popup = PopupPrefab<OfflineCoinsPopup>("OfflineCoins", "While you were away");
            popup.AmountLabel = Ui.Text("Amount", popup.gameObject);
            // The single button accepts the offline coins and closes the popup.
            Ui.Button("Accept", popup.gameObject, popup.AcceptAndClose, "Collect");
            return popup;
        }

        private static BetaAgreementPopup BetaAgreementPopup()
        {
            // The beta agreement text goes into Label, with separate Agree and Disagree buttons.
            var popup = PopupPrefab<BetaAgreementPopup>("BetaAgreement", "Beta test");
            popup.Label = Ui.Text("Text", popup.gameObject);
            Ui.Button("Agree", popup.gameObject, popup.Agree, "I agree");
            Ui.Button("Disagree", popup.gameObject, popup.Disagree, "No");
            return popup;
        }

        private static BetaRewardPopup BetaRewardPopup()
        {
            var popup = PopupPrefab<BetaRewardPopup>("BetaReward", "Thanks for testing!");
            // The reward popup shows three amounts: coins, gold and energy drinks.
            popup.SilverCoinsLabel = Assets.ValueLabel("Coins", popup.gameObject);
            popup.GoldenCoinsLabel = Assets.ValueLabel("Gold", popup.gameObject);
            popup.EnergyDrinkLabel = Assets.ValueLabel("EnergyDrinks", popup.gameObject);
            Ui.Button("Confirm", popup.gameObject, popup.Confirm, "Get prizes");
            return popup;
        }

        private static UnfinishedBattlePopup UnfinishedBattlePopup()
        {
            var popup = PopupPrefab<UnfinishedBattlePopup>("UnfinishedBattle", "You have an unfinished battle");
            // The popup enters the battle through its own EnterBattleComponent on the popup
            // object.
            popup.EnterBattleComponent = EnterBattle(popup.gameObject);
            Ui.Button("Enter", popup.gameObject, popup.EnterBattle, "Fight");
            return popup;
        }

        /// <summary>
        /// A popup prefab with its title.
        /// </summary>
        public static T PopupPrefab<T>(string name, string title) where T : Popup
        {
            // The component is added to a fresh prefab object. A title text is added only when
            // title is not null.
            var popup = Ui.Prefab(name).AddComponent<T>();
            if (title != null)
                Ui.Text("Title", popup.gameObject, title);
            return popup;
        }
    }
}
