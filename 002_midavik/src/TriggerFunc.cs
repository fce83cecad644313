/// <summary>
/// What a TriggerAction does when it is started (see TriggerAction.c_init).
/// </summary>
public delegate void TriggerFunc();
