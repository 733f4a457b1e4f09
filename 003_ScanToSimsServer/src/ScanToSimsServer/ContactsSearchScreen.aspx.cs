using SimsBridgeInterface;

namespace ScanToSimsServer
{
    // The Agents search page's code for contacts: the index searched for contacts' documents, opened as contacts'.
    public class ContactsSearchScreen : AgentsSearchScreen
    {
        protected override PersonType SearchedType { get { return PersonType.Contact; } }
        protected override int SearchHistoryType { get { return 1; } }
        protected override bool CanSeeDocuments(ISimsBridgeInterface plugin) { return plugin.CanSeeContactDocuments(); }
    }
}
