/*
 * Carries an id and a UI path for a payment callback event.
 */
using UnityEngine;

public class PayCallBackEventArgs {
    public string id;
    public string uipath;
}
