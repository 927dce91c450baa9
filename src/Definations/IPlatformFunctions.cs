/*
 * Callbacks that I10N uses to pick a load mode, build the .po paths and report completion.
 */
namespace I10NLibrary.Definations
{
    public interface IPlatformFunctions
    {
        string GetZhUrlLocal();

        string GetZhUrl();

        string GetZhVersion();

        string GetLanguage();
        LoadLanguageType GetLoadType();
        void LoadFinish();
    }
}

public enum  LoadLanguageType
{
    localType,
    serverType
}
