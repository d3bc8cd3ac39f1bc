using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Seagull.Librarian.Core;

namespace Seagull.Librarian
{
    /// <summary>
    /// Changes to the vault's file states. Added states carry temporary IDs, which the other lists
    /// may use too; FileStatesToMap sends the revisions in each deleted state to another state
    /// (-1: to no state).
    /// </summary>
    public class WorkflowChange
    {
        public bool WorkflowDeleted { get; set; }
        public List<FileState> FileStatesToAdd { get; set; }
        public List<FileState> FileStatesToUpdate { get; set; }
        public List<int> FileStatesToDelete { get; set; }
        public Dictionary<int, int> FileStatesToMap { get; set; }
        public List<int> FileStatesOrder { get; set; }

        public bool HasChanges
        {
            get
            {
                return WorkflowDeleted || FileStatesToAdd != null || FileStatesToUpdate != null
                    || FileStatesToDelete != null || FileStatesToMap != null || FileStatesOrder != null;
            }
        }
    }

    /// <summary>
    /// The vault's file states (workflow), kept in the vault store.
    /// </summary>
    public class Workflow : IWorkflow
    {
        public ReadOnlyCollection<FileState> GetStates()
        {
            ReadOnlyCollection<FileState> states = null;
            VaultStore.Read(catalog => states = States(catalog));
            return states;
        }

        internal static ReadOnlyCollection<FileState> States(VaultCatalog catalog)
        {
            List<FileState> states = new List<FileState>();
            foreach (VaultCatalog.State state in catalog.States)
            {
                bool inUse = catalog.Entries.Any(e => e.Revisions.Any(r => r.StateId == state.Id));
                states.Add(new FileState(state.Name, state.Id, state.Published, state.AllowedOnCheckIn, state.DefaultOnCheckIn, inUse, state.AllowedPreviousStates));
            }
            return states.AsReadOnly();
        }

        public void SetFileState(string revisionPath, int stateId, string comment)
        {
            Vault.SetState(revisionPath, stateId, comment);
        }

        public void UpdateWorkflow(WorkflowChange change)
        {
            VaultStore.Write(catalog =>
            {
                // Temporary IDs of added states become vault IDs.
                Dictionary<int, int> ids = new Dictionary<int, int>();
                foreach (FileState state in change.FileStatesToAdd ?? new List<FileState>())
                    ids[state.Id] = catalog.NextStateId++;
                System.Func<int, int> id = i => ids.ContainsKey(i) ? ids[i] : i;

                List<int> deleted = change.WorkflowDeleted ? catalog.States.Select(s => s.Id).ToList() : change.FileStatesToDelete ?? new List<int>();
                catalog.States.RemoveAll(s => deleted.Contains(s.Id));
                foreach (FileState state in change.FileStatesToAdd ?? new List<FileState>())
                    catalog.States.Add(new VaultCatalog.State { Id = id(state.Id) });
                foreach (FileState state in (change.FileStatesToAdd ?? new List<FileState>()).Concat(change.FileStatesToUpdate ?? new List<FileState>()))
                {
                    VaultCatalog.State stored = catalog.States.FirstOrDefault(s => s.Id == id(state.Id));
                    if (stored == null)
                        continue;
                    stored.Name = state.Name;
                    stored.Published = state.Published;
                    stored.AllowedOnCheckIn = state.AllowedOnCheckIn;
                    stored.DefaultOnCheckIn = state.DefaultOnCheckIn;
                    stored.AllowedPreviousStates = state.AllowedPreviousStates.Select(id).ToArray();
                }
                foreach (VaultCatalog.State state in catalog.States)
                    state.AllowedPreviousStates = state.AllowedPreviousStates.Where(i => !deleted.Contains(i)).ToArray();
                if (change.FileStatesOrder != null)
                {
                    List<int> order = change.FileStatesOrder.Select(id).ToList();
                    catalog.States = catalog.States.OrderBy(s => order.IndexOf(s.Id) < 0 ? int.MaxValue : order.IndexOf(s.Id)).ToList();
                }

                // Revisions and history entries in a deleted state move to the mapped state.
                foreach (VaultCatalog.Entry entry in catalog.Entries)
                {
                    foreach (VaultCatalog.Revision revision in entry.Revisions.Where(r => deleted.Contains(r.StateId)))
                        revision.StateId = MappedState(change, revision.StateId, id);
                    foreach (VaultCatalog.Transaction transaction in entry.Transactions.Where(t => deleted.Contains(t.StateId)))
                        transaction.StateId = MappedState(change, transaction.StateId, id);
                }
            });
        }

        static int MappedState(WorkflowChange change, int stateId, System.Func<int, int> id)
        {
            int target;
            if (change.FileStatesToMap == null || !change.FileStatesToMap.TryGetValue(stateId, out target) || target < 0)
                return 0;
            return id(target);
        }
    }
}
