/// <summary>
/// A guide step that SCR_GuideMgr starts by name.
/// </summary>
public delegate void GuideDelegate(string sGuideName);
