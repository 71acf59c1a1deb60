namespace GALSAZA.Core.Services
{
    public enum RequestMethods
    {
        Get,
        Post,
        Delete
    }
}
