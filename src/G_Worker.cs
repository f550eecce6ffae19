/*
 * Runs a caller-supplied action and stops any exception it throws from escaping, optionally
 * handing it to a catch callback and then running a cleanup callback. A null TryAction returns at
 * once in every overload.
 */
using System;

public static class G_Worker
{
    public static void TryWork(string WorkName, Action TryAction)
    {
        if (TryAction == null) return;
        try
        {
            TryAction();
        }
        catch (Exception) { }
    }

    public static void TryWork(string WorkName, Action TryAction, Action<Exception> CatchAction)
    {
        if (TryAction == null) return;
        try
        {
            TryAction();
        }
        catch (Exception E)
        {
            if (CatchAction != null) CatchAction(E);
        }
    }

    public static void TryWork(string WorkName,
       Action TryAction, Action<Exception> CatchAction, Action FinallyAction)
    {
        // Returning here also skips FinallyAction.
        if (TryAction == null) return;
        try
        {
            // The catch sits inside the outer try, so FinallyAction still runs if CatchAction
            // throws.
            try
            {
                TryAction();
            }
            catch (Exception E)
            {
                if (CatchAction != null) CatchAction(E);
            }
        }
        finally
        {
            if (FinallyAction != null) FinallyAction();
        }
    }
}
