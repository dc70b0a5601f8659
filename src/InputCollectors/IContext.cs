namespace InputCollectors
{
    /// <summary>
    /// A context that input is collected for; nothing calls through it.
    /// </summary>
    public interface IContext
    {
    }
}
