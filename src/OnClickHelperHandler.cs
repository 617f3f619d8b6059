/// <summary>The click event of UIButtonHelper and GrayHelper.</summary>
public delegate void OnClickHelperHandler();
