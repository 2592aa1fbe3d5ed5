/*
 * Derives from GeneralException rather than Exception, so a catch of GeneralException also catches
 * it; all three constructors forward their arguments unchanged.
 */
namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class JSONSerializeException : GeneralException
    {
        public JSONSerializeException()
        {
        }
        
        public JSONSerializeException(string message) : base(message)
        {
        }
        
        public JSONSerializeException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
