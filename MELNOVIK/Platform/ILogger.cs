/*
 * Three log levels, each taking a tag and a message string.
 */
namespace MELNOVIK.Platform
{
    public interface ILogger
    {
        void Debug(string tag, string message);
        void Warn(string tag, string message);
        void Error(string tag, string message);
    }
}
