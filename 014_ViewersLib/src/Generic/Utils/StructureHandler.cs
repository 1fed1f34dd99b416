namespace ViewersLib.Generic.Utils
{
    public delegate void StructureHandler<T>(T value);
}
