using System.Collections.Generic;

public class SectionDetailsCache : SingletonNoMono<SectionDetailsCache>
{
    private readonly Dictionary<string, SectionDetail> mDetails = new Dictionary<string, SectionDetail>();

    // Never null: an unknown (or null) id gets a new, uninitialised section.
    public SectionDetail GetDetails(string sectionId)
    {
        string key = sectionId ?? string.Empty;
        SectionDetail detail;
        if (!mDetails.TryGetValue(key, out detail))
        {
            detail = new SectionDetail();
            mDetails[key] = detail;
        }
        return detail;
    }
}
