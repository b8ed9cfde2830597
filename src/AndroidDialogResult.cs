/*
 * Enumerates dialog outcomes: yes, no, rated, remind and declined.
 */
using UnityEngine;
public enum AndroidDialogResult{
	 YES,
    NO,
	RATED,
	REMIND,
	DECLINED
}
