/*
 * Provider that looks the token's value up in its own ResourceManager by resource ID and language
 * code, then marks the token localized and runs the callback.
 */
using ZenviRex.Core;

namespace ZenviRex.LocalizationLibrary
{
    public class VMLocalizationProvider:LocalizationProvider
    {
        public ResourceManager RM;
        public VMLocalizationProvider(DynamicResourceToken token, LocalizationCompletionCallback onLocalization)
            : base(token, onLocalization)
        {
            RM = new ResourceManager();
           
        }

        public override void Localize()
        {
            Token.Value = RM.GetResourceValue(Token.ResourceID, Token.Language.Code);
            PublishLocalization();
        }
    }
}
