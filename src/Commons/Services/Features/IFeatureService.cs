/*
 * Lists disabled features, tests whether a code is enabled, and validates a code.
 */
using System.Collections.Generic;
using Commons.Models.Features;

namespace Commons.Services.Features
{
    public interface IFeatureService
    {
        List<IFeature> GetDisabledFeatures();

        bool IsEnabled(string code);

        void Validate(string code);
    }
}
