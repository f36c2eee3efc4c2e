/// <summary>
/// Static values shared across the game: the ints start at zero, the array null.
/// </summary>
public class GlobalValue {
    public static int[] TheRecordNumber;
    public static int CommentAppear;
    public static int VideoAppear;
    public static int Apple;
    public static int GetNoTest_BL;
    public static int GetShowAdsLevel;
}
