// Billing-service stand-in: the operator's fee service is not rebuilt; it always answers unpaid.
using UnityEngine;

public class Billing
{
    public enum Billing_TYPE
    {
        FUHUO,
        JIHUO,
        FILL_BaG_B,
        FILL_BaG_G,
        FILL_BuyAmmunition,
        FILL_BuyDrug,
        FILL_BuyGrenade
    }

    static Billing billing;
    bool paid;

    public static Billing GetBilling()
    {
        if (billing == null)
        {
            billing = new Billing();
        }
        return billing;
    }

    // For tests only: nothing in the game or the start calls this; it makes later requests answer paid (or unpaid again).
    public void AnswerPaidForTest(bool paid)
    {
        this.paid = paid;
    }

    public void checkFee(Billing_TYPE t)
    {
        Debug.Log("Billing: request " + t);
        Debug.Log("Billing: answer " + (paid ? "paid" : "unpaid") + " for " + t);
        switch (t)
        {
            case Billing_TYPE.FUHUO:
                ActorGame game = (ActorGame)EntityManager.Instance().GetEntityFromID(0);
                if (paid)
                {
                    ActorGame_GameOverState.Instance().RebirthBilling(game);
                }
                else
                {
                    ActorGame_GameOverState.Instance().GameOver(game);
                }
                break;
            case Billing_TYPE.FILL_BaG_B:
            case Billing_TYPE.FILL_BaG_G:
                if (paid)
                {
                    ActorRole.acRole.GrenadeAndBulletBilling();
                    GameMenu.GetGameMenu().ContinueGame();
                }
                else if (t == Billing_TYPE.FILL_BaG_B)
                {
                    GameMenu.GetGameMenu().BrToMenuWarn("提示", "\b\b备用子弹已用完,是否购买子弹包?", 1);
                }
                else
                {
                    GameMenu.GetGameMenu().BrToMenuWarn("提示", "\b\b是否购买手雷包?", 2);
                }
                break;
            case Billing_TYPE.FILL_BuyAmmunition:
            case Billing_TYPE.FILL_BuyDrug:
            case Billing_TYPE.FILL_BuyGrenade:
                if (!paid)
                {
                    GameMenu.GetGameMenu().MenuPanel.Dismiss();
                    GameMenu.GetGameMenu().BrWarn("提示", "\b\b购买未成功.");
                }
                else if (t == Billing_TYPE.FILL_BuyAmmunition)
                {
                    GameMenu.GetGameMenu().AmmunitionBilling();
                }
                else if (t == Billing_TYPE.FILL_BuyDrug)
                {
                    GameMenu.GetGameMenu().DrugBilling();
                }
                else
                {
                    GameMenu.GetGameMenu().GrenadeBilling();
                }
                break;
            case Billing_TYPE.JIHUO:
                if (paid)
                {
                    Player.GetPlayer().SetIsUPBilling(1);
                }
                break;
        }
    }
}
