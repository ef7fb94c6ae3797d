// Listener of PropManager notices.
public interface IProp
{
    void PropDetailInfo(PropTotalInfo val);
}
