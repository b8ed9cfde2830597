// Stand-in for the Android native plugin's CEvent, which src/EventManager.cs's delegate names.
public class CEvent { }
