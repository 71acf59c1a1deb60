namespace HC24Android
{
    public enum Buttons
    {
        SetCancel,
        YesNo,
        UpgradeCancel
    }
}
