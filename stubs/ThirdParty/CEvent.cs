// Stand-in for the mobile plug-in's CEvent, which UnityStub.cs names in a delegate; no member is used.
public class CEvent { }
