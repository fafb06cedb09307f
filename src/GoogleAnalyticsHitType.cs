/*
 * The kinds of Google Analytics hit: page and app views, events, transactions, items, social
 * actions, exceptions and timings.
 */
using UnityEngine;

public enum GoogleAnalyticsHitType
{
	PAGEVIEW,
	APPVIEW,
	EVENT,
	TRANSACTION,
	ITEM,
	SOCIAL,
	EXCEPTION,
	TIMING
}
