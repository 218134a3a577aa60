/*
 * Two user checks by tag name and attempted value; ValidateCurrentUser also returns a Guid through
 * out.
 */
using System;

namespace ElleLix.Visualization.GraphicLibrary
{
   public interface IRuntimeContainerHostUI
   {
      bool VerifyCurrentUser(string tagname, string attemptedvalue);
      bool ValidateCurrentUser(string tagname, string attemptedvalue, out Guid verifiedUserID);
   }
}
