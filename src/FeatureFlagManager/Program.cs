/*
 * Command-line entry that checks for four non-empty arguments (flag, region, environment, client
 * ID), asks FeatureFlagManager for the flag and reports it through both console output and the
 * process exit code.
 */
using System;
internal class Program
{
    public static void Main(string[] args)
    {
        // Invalid arguments exit with 1, the same code as a flag that is off.
        if (!IsValidArgs(args))
        {
            System.Environment.Exit(1);
        }
       
        String flagName = args[0];
        String regionName = args[1];
        String environmentName = args[2];
        String clientID = args[3];

        FeatureFlagManager featureFlagManager = new FeatureFlagManager(regionName, environmentName, clientID);

        bool flagStatus = false;
        try
        {
            flagStatus = featureFlagManager.GetRequestedFlagStatus(flagName);
        }
        catch(Exception exp)
        {
            Console.WriteLine(exp);
        }
        finally
        {
            // Runs even after an exception, in which case it prints the default false.
            Console.WriteLine(string.Format("Feature flag {0} has value {1}", flagName, flagStatus));
        }

        // Exit codes : 0 when the flag is on, 1 otherwise
        System.Environment.Exit(flagStatus ? 0 : 1);
    }

    private static Boolean IsValidArgs(String[] args)
    {
        // Args are: FlagName, Region, Environment and ClientID
        if (args.Length < 4)
        {
            return false;
        }

        // Every argument must be non-empty, including any beyond the fourth.
        foreach (String? currentArg in args)
        {
            if (string.IsNullOrEmpty(currentArg))
            {
                return false;
            }
        }

        return true;
    }
}
