/*
 * Holds a credit type with payer and payee scores. GetCredit adds the two scores and caps the sum
 * at 40, so 25 plus 20 gives 40.
 */
using System;

namespace Game.Project.Data{
public class Credit {
    private const int CREDIT_MAX = 40;
    private int _type = 0;
    private int _payeeCredit;
    private int _payerCredit;
    public int Type {
        get { return _type; }
    }

    public Credit() {
    }

    public int GetCredit() {
        return Math.Min(CREDIT_MAX, _payeeCredit + _payerCredit);
    }

    public void Update(int type, int payerCredit, int payeeCredit) {
        _type = type;
        _payerCredit = payerCredit;
        _payeeCredit = payeeCredit;
    }
}
}
