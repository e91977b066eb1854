// Stand-in for the store's billing service (not rebuilt): every purchase answers unpaid. Only a
// test's own call (AnswerPaidInTest, visible to the test assembly alone) makes it answer paid.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public class Payment
{
    public static readonly Payment Instance = new Payment();

    private bool answerPaid;

    internal void AnswerPaidInTest(bool paid)
    {
        answerPaid = paid;
    }

    public void StartBuyItem(ItemIdEnum item, ItemIdEnum shownItem, int price, Action<bool> onResult)
    {
        UnityEngine.Debug.Log("Payment " + item + " for " + price + ": " + (answerPaid ? "paid" : "unpaid"));
        onResult(answerPaid);
    }
}
