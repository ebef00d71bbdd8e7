/*
 * Sets up the static kernel objects, the client metadata and the API, in that order, when
 * authorization starts.
 */
using AURORS_kernel;

internal static class InitializerStatics
{
    private static void initializeKernel()
    {
        JSON.createObj();
        ID.createObj();
        Constans.createObj();
    }

    public static void initializeDuringAuthorization()
    {
        initializeKernel();
        ClientMetadata.createObj();

        API.createObj();
    }

    public static void initializeAfterAuthorization()
    {
    }
}
