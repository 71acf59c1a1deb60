namespace HC24Android
{
    public delegate void ActionBarDrawerChangedEventHandler(object sender, ActionBarDrawerEventArgs e);
}
