/// <summary>
/// State shared by the blinking task circles of an ActionMessage.
/// </summary>
public static class BlinkingFieldsAnimation
{
    /// <summary>
    /// How many circles (red objects and green field groups) the current task shows.
    /// </summary>
    public static int amountOfBlinkingObjects;
}
