/// <summary>
/// Centres a UICustomScrollView on the pooled row nearest the middle of its view and reports
/// that row through onCenter (put on the UICustomGrid, whose rows are its children).
/// </summary>
public class UICustomCenterOnChild : UICenterOnChild
{
}
