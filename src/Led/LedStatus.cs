namespace Galrovel.Common.Led
{
    /// <summary>
    /// The state a Led shows: Off is grey, Green and Red light the lamp in that colour.
    /// </summary>
    public enum LedStatus
    {
        Off,
        Green,
        Red
    }
}
