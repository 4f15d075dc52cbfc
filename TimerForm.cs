namespace MelleTra
{
    /// <summary>
    /// Base form of Form109 and Form111.
    /// </summary>
    public class TimerForm : Form
    {
    }
}
