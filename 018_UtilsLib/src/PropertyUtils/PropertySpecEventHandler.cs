namespace UtilsLib.PropertyUtils
{
    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
