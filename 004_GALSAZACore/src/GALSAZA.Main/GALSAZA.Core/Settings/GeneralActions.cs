namespace GALSAZA.Core.Settings
{
    public enum GeneralActions
    {
        Dashboard,
        Reports,
        AI,
        AddNote,
        AssignTag,
        RemoveTag,
        ChangeGroup,
        Calving,
        PregnancyCheck,
        DNB,
        Milk,
        Settings,
        About,
        LogOut,

        INSEMINATION = AI,
        SetAI = AI,
        Notes = AddNote,
        REMOVE_TAG = RemoveTag,
        CHANGE_GROUP = ChangeGroup,
        CALVING = Calving,
        REPORT = PregnancyCheck,
        CHECK_BREED = DNB,
        LoginOut = LogOut
    }
}
