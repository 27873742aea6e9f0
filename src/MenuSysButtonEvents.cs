/*
 * Extends MenuSysData without adding members, so it exposes only the inherited menu state.
 */
using UnityEngine;
using UnityEngine.iOS;

public class MenuSysButtonEvents : MenuSysData
{
}
