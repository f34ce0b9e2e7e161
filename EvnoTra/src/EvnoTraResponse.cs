/*
 * Turns a raw reply into a success flag and message: null means communication failure, a response
 * field other than PASS (case-sensitive) means failure carrying the server's responseMessage, and
 * PASS means success with an empty message.
 */
using Newtonsoft.Json.Linq;

namespace EvnoTra
{
    class EvnoTraResponse
    {
        public string Message { get; set; }
        public bool IsSuccess { get; set; }

        public bool IsFailure()
        {
            return !IsSuccess;
        }

        public EvnoTraResponse(JObject response)
        {
            if (response == null)
            {
                //Communication failure to LC.
                Message = "LiveConnect communication failure";
                IsSuccess = false;
            }
            else if (!((System.String)response["response"]).Equals("PASS"))
            {
                // Null if the reply has no responseMessage field.
                Message = (System.String)response["responseMessage"];
                IsSuccess = false;
            }
            else
            {
                Message = "";
                IsSuccess = true;
            }

        }
        
    }

}
