namespace Melteria.Masterdata.Localization;

/// <summary>Its texts are read from Localization/Masterdata/&lt;culture&gt;.json.</summary>
public class MasterdataResource
{
}
