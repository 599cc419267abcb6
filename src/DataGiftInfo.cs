/// <summary>
/// Plain record of a gift: ID, name, icon, open time, three animation IDs.
/// </summary>
public class DataGiftInfo {
    public short ID;
    public string name;
    public short idIcon;
    public short timeOpen;
    public short idAnim_1;
    public short idAnim_2;
    public short idAnim_3;
}
