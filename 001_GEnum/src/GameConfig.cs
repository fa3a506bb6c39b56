/*
 * Global settings: the selected language, defaulting to Korean, and a patch URL.
 */
using UnityEngine;
using GEnum;


public static class        GameConfig {
  public static LANGUAGE_TYPE m_langueType = LANGUAGE_TYPE.KOREA;
  public static string        m_patchURL   = string.Empty;
}
