/*
 * Plain API error with id, detail, code and status, copied field by field from the OpenAPI error
 * model.
 */
namespace Autodesk.DataExchange
{
    public class Error
    {
        public string Id
        {
            get;set;
        }

        public string Detail
        {
            get;set;
        }

        public string Code
        {
            get;set;
        }

        public string Status
        {
            get;set;
        }

        public Error()
        {}

        internal Error(OpenAPI.Error error)
        {
            this.Id = error.Id;
            this.Detail = error.Detail;
            this.Code = error.Code;
            this.Status = error.Status;
        }
    }
}
