/*
 * Starts or resumes an activity session under a basic operation context, and lists come-back
 * impulses.
 */
using System.Collections.Generic;
using Commons.Models.OperationsContext;
using Calnorex.Game.Models.Activities;

namespace Calnorex.Game.Services.Activities {
    public interface IActivityService {   
         void StartSession(BasicOperationContext context);
         void ResumeSession(BasicOperationContext context);
         IEnumerable<ComeBackImpulse> GetComeBackImpulses();
    }
}
