/*
 * Looks up one boolean LaunchDarkly flag for a client ID. The constructor stores region,
 * environment and client ID, and GetRequestedFlagStatus builds a client-kind context, resolves a
 * mobile key from app settings through GetKeyAsPerRegionAndEnvironment, starts a client, reads the
 * flag and disposes the client. Each call creates and disposes its own client.
 */
using LaunchDarkly.Sdk; 
using LaunchDarkly.Sdk.Client;
using System;
using System.Configuration;

internal class FeatureFlagManager
{
    private string? WorkingEnvironment { get; set; }
    private string? Region { get; set; }
	private string? ClientID { get; set; }

	public FeatureFlagManager(string? region, string? environment, string? clientID)
	{
        WorkingEnvironment = environment;
        Region = region;
        ClientID = clientID;
	}

    public Boolean GetRequestedFlagStatus(String flagName)
    {
        // Stays false if initialization or evaluation throws, so any failure reads as the flag
        // being off.
        Boolean requestedFlagStatus = false;
		var context = Context.Builder("DXSDK-ReadContext").Kind("clientId").Set("id", ClientID).Build();
        TimeSpan maxWaitTime = TimeSpan.FromSeconds(10);
        String keyAsPerRegionAndEnvironment = GetKeyAsPerRegionAndEnvironment(Region, WorkingEnvironment);

        try
        {
			// Init blocks for at most maxWaitTime; a client that is not yet initialized is still
			// returned and used below.
			LdClient client = LdClient.Init(LaunchDarkly.Sdk.Client.Configuration.Default(keyAsPerRegionAndEnvironment, LaunchDarkly.Sdk.Client.ConfigurationBuilder.AutoEnvAttributes.Enabled), context, maxWaitTime);

            // Check if the client has been initialized
            if (client.Initialized)
            {
                Console.WriteLine("SDK successfully initialized!");
            }
            else
            {
                Console.WriteLine("SDK failed to initialize");
            }

            // Check the status of the flag
            requestedFlagStatus = client.BoolVariation(flagName, false);

            if (requestedFlagStatus)
            {
                Console.WriteLine("Flag is on");
            }
            else
            {
                Console.WriteLine("Flag is off");
            }

            // Dispose the client
            client.Dispose();
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }

        return requestedFlagStatus;
    }

    private String GetKeyAsPerRegionAndEnvironment(String? region, String? environment)
    {
        var appSetting = ConfigurationManager.AppSettings;

        // The match is case-sensitive: "dev" reuses the staging key, so region "eu" with "dev"
        // reads setting "EU-STGMobileKey", while "DEV" is not remapped.
        if (environment == "dev")
        {
            environment = "stg";
        }

        String? mobileKeyFromAppSetting = appSetting[region.ToUpper() + "-" + environment.ToUpper() + "MobileKey"];

        if (mobileKeyFromAppSetting != null)
        {
            return mobileKeyFromAppSetting;
        }

        // When no setting matches, the key is an empty string rather than null.
        return string.Empty;
    }
}
