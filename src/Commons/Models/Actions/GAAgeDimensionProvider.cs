/*
 * Turns the current user's birthday into an age-range label for an analytics dimension. Provide
 * reads the credentials from the authentication service, computes the age in whole years and
 * passes it to MapAge. It returns "unknown" when there are no credentials or no birthday.
 */
using System;

using Commons.Models.Social;
using Commons.Services.Social;

using SocialNetworking;

using UnityEngine;

namespace Commons.Models.Actions
{
	public class GAAgeDimensionProvider : IGADimensionProvider
	{
		public IAuthenticationService AuthenticationService;

		private readonly int[] AGE_RANGES = { 12, 19, 29, 39, 49, 59, 69 }; // expected max value
		private const string UNKNOWN = "unknown";

		public event GADimensionChangeDelegate Changed;
	
		public string Provide()
		{
			Credentials credentials = AuthenticationService.GetCurrentCredentials();
			if(credentials == null || credentials.Birthday == null)
			{
				return UNKNOWN;
			}

			DateTime today = DateTime.Today;
			// Subtracting the years alone counts one year too many until this year's birthday has
			// passed. Comparing today with the birthday plus that many years detects that case,
			// and the age is then decreased by one.
			int age = today.Year - credentials.Birthday.Value.Year;
			if (today < credentials.Birthday.Value.AddYears(age))
			{
				age--;
			}
			
            return MapAge(age);
		}

        public string MapAge(int age)
        {
            int ageRangeLowerBound = 0;
            int ageRangeUpperBound = 0;

            // Each pass tests against the next upper bound and moves the lower bound just past it.
            // For age 25, the bounds 12 and 19 fail and the lower bound rises to 20; the bound 29
            // matches, giving "20-29". A negative age gives "0-12".
            for (var i= 0; i<AGE_RANGES.Length; i++)
            {
                ageRangeUpperBound = AGE_RANGES[i];

                if (age <= ageRangeUpperBound)
                    return ageRangeLowerBound.ToString() + "-" + ageRangeUpperBound.ToString();

                ageRangeLowerBound = ageRangeUpperBound + 1;
                
            }

            // Reached only for ages above the last bound, so age 75 gives "69+".
            return ageRangeUpperBound.ToString() + "+";
        }
	}
}
