namespace Autodesk.DataExchange.Exceptions.CustomExceptions
{
    public class JSONParseException : GeneralException
    {
        public JSONParseException()
        {
        }
        
        public JSONParseException(string message) : base(message)
        {
        }
        
        public JSONParseException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
