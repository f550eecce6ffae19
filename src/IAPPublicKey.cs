/*
 * Serializable holder for an Android in-app purchase public key string.
 */
using System;

[Serializable]
public class IAPPublicKey
{
    public string Key_Android;
}
