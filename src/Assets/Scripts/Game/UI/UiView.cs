/*
 * Base for screens run by the display manager. Initialize must run first to store the manager and
 * the view name. Hide reports that name as closed and destroys the object, and ShowGoToShopDialog
 * opens a yes/no dialog in which yes opens the shop and no hides the dialog.
 */
namespace Assets.Scripts.Game.UI
{
    using UnityEngine;

    public class UiView : MonoBehaviour
    {
        protected GameManager GameManager;
        protected string ViewName;

        public virtual void Initialize(GameManager gameManager, string viewName)
        {
            GameManager = gameManager;
            ViewName = viewName;
        }

        public virtual void Hide()
        {
            GameManager.DisplayManager.ViewClosed(ViewName);
            Destroy(gameObject);
        }

        protected void ShowGoToShopDialog()
        {
            var askDialog = GameManager.DisplayManager.ShowView("AskDialogPanel");
            var askDialogComp = askDialog.GetComponent<UiAskDialogPanel>();
            askDialogComp.InitText("warning", "no_money_go_to_shop");
            askDialogComp.OnYesClicked = () => { GameManager.DisplayManager.ShowView("ShopPanel"); };

            askDialogComp.OnNoClicked = () => { askDialog.Hide(); };
        }
    }
}
