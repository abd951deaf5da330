/// <summary>
/// Stages an action can run at; Player registers its handlers at EXECUTE.
/// </summary>
public enum OrderAction
{
    AWAKE,
    START,
    EXECUTE,
    AFTER_EXECUTE,
    END
}
