/// <summary>
/// State of one car option: not bought, bought but not in use, or bought and in use.
/// </summary>
public enum StatusDetail
{
    LOCKED,
    OPEN,
    ACTIVE
}
