/*
 * Declares two enums that classify how purchase and restore attempts end.
 */
using UnityEngine;

public enum PurchaseFinishType { Succeed, Failed, Hack }

public enum PurchaseState { PurchaseSuccessful, PurchaseSuccessfulNoAlarm, PurchaseFailed, RestoreSuccessful, RestoreFailed, PurchaseHack }
