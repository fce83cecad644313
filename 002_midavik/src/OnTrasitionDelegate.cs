/// <summary>
/// Raised by an ITransition when one of its phases starts or finishes.
/// </summary>
public delegate void OnTrasitionDelegate();
