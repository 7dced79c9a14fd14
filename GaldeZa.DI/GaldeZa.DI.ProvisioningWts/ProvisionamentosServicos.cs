/*
 * Groups provisioning journal entries by a key chosen from the flags on a withholding tax type,
 * and builds one ProvisioningWt per group. Agrupar is the entry point: it stores the tax type in
 * _wtType and sends the entries to one grouping method. Each grouping method follows the same
 * steps. It collapses the entries into one summary per key, collects the raw entries that share
 * that key, and attaches them to a new ProvisioningWt. That ProvisioningWt is built from the
 * single template in provisionWt whose TaxTypeId equals the stored type's Id. The grouping methods
 * read _wtType, so Agrupar (or a direct assignment path) must run before any of them.
 */
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.ProvisioningWts
{
    public class ProvisionamentoServicos
    {
        /// <summary>
        /// Set by Agrupar and read by every grouping method's template lookup; it stays null until
        /// Agrupar has run on this instance.
        /// </summary>
        private WtType _wtType;

        /// <summary>
        /// Produces one ProvisioningWt per distinct CardCode. For example, entries with CardCode A,
        /// A and B give two results holding two and one entries. An empty journalEntries list gives
        /// an empty result.
        /// </summary>
        public List<ProvisioningWt> AgruparPorPn(List<ProvisioningJournalEntry> journalEntries, List<ProvisioningWt> provisionWt)
        {
            // Builds one summary per key, taking the first entry's descriptive fields and the
            // summed Credit, Debit and Saldo; the loop below uses the summary mainly for its key
            // values.
            var journalEntryGroup = journalEntries.GroupBy(c => c.CardCode).Select(x =>
               new ProvisioningJournalEntry
               {
                   TransId = x.FirstOrDefault().TransId,
                   CardCode = x.FirstOrDefault().CardCode,
                   Account = x.FirstOrDefault().Account,
                   LineMemo = x.FirstOrDefault().LineMemo,
                   RefDate = x.FirstOrDefault().RefDate,
                   Credit = x.Sum(s => s.Credit),
                   Debit = x.Sum(s => s.Debit),
                   Saldo = x.Sum(s => s.Saldo),
                   Project = x.FirstOrDefault().Project,
                   BPLId = x.FirstOrDefault().BPLId,
               }).ToList();
            var _provisionWtResult = new List<ProvisioningWt>();


            // The template lookup does not depend on the group, so either every group produces a
            // result or none does.
            foreach (var journalEntryGroup_ in journalEntryGroup.ToList())
            {
                // Reselects the original, unsummed entries of this group, so JournalEntries keeps
                // the individual lines rather than the totals.
                var journalEntry = journalEntries.Where(c => c.CardCode == journalEntryGroup_.CardCode).ToList();
                // SingleOrDefault returns null when no template matches and throws
                // InvalidOperationException when two or more templates share the tax type Id.
                var provWt = provisionWt.SingleOrDefault(c => c.TaxTypeId == _wtType.Id);

                // If no template exists for the tax type, the group is silently dropped from the
                // result.
                if (provWt != null)
                {
                    // The new object is built from the template, and then the group's own card
                    // code and entries are set on it; a null CardCode becomes an empty string.
                    var targetEntry = new ProvisioningWt(provWt)
                    {
                        SourceCardCode = journalEntryGroup_.CardCode ?? string.Empty,
                        JournalEntries = journalEntry
                    };

                    _provisionWtResult.Add(targetEntry);
                }
            }

            return _provisionWtResult;
        }

        /// <summary>
        /// Groups by ImpostoID, which Agrupar sets to the tax type Id on every entry beforehand.
        /// That gives a single group for a non-empty list, so at most one result carries all
        /// entries.
        /// </summary>
        public List<ProvisioningWt> AgruparTipoImposto(List<ProvisioningJournalEntry> journalEntries, List<ProvisioningWt> provisionWt)
        {
            var journalEntryGroup = journalEntries.GroupBy(c => c.ImpostoID).Select(x =>
               new ProvisioningJournalEntry
               {
                   TransId = x.FirstOrDefault().TransId,
                   CardCode = x.FirstOrDefault().CardCode,
                   Account = x.FirstOrDefault().Account,
                   LineMemo = x.FirstOrDefault().LineMemo,
                   RefDate = x.FirstOrDefault().RefDate,
                   Credit = x.Sum(s => s.Credit),
                   Debit = x.Sum(s => s.Debit),
                   Saldo = x.Sum(s => s.Saldo),
                   Project = x.FirstOrDefault().Project,
                   BPLId = x.FirstOrDefault().BPLId,
               }).ToList();
            var _provisionWtResult = new List<ProvisioningWt>();


            foreach (var journalEntryGroup_ in journalEntryGroup.ToList())
            {
                // Takes every entry instead of filtering by ImpostoID; this matches the group only
                // because all entries were given the same ImpostoID before the call.
                var journalEntry = journalEntries.ToList();
                var provWt = provisionWt.SingleOrDefault(c => c.TaxTypeId == _wtType.Id);

                if (provWt != null)
                {
                    var targetEntry = new ProvisioningWt(provWt)
                    {
                        SourceCardCode = journalEntryGroup_.CardCode ?? string.Empty,
                        JournalEntries = journalEntry
                    };

                    _provisionWtResult.Add(targetEntry);
                }
            }

            return _provisionWtResult;
        }

        /// <summary>
        /// Produces one ProvisioningWt per distinct Project, with SourceCardCode taken from the
        /// first entry of that project.
        /// </summary>
        public List<ProvisioningWt> AgruparPorProjeto(List<ProvisioningJournalEntry> journalEntries, List<ProvisioningWt> provisionWt)
        {
            var journalEntryGroup = journalEntries.GroupBy(c => c.Project).Select(x =>
               new ProvisioningJournalEntry
               {
                   TransId = x.FirstOrDefault().TransId,
                   CardCode = x.FirstOrDefault().CardCode,
                   Account = x.FirstOrDefault().Account,
                   LineMemo = x.FirstOrDefault().LineMemo,
                   RefDate = x.FirstOrDefault().RefDate,
                   Credit = x.Sum(s => s.Credit),
                   Debit = x.Sum(s => s.Debit),
                   Saldo = x.Sum(s => s.Saldo),
                   Project = x.FirstOrDefault().Project,
                   BPLId = x.FirstOrDefault().BPLId,
               }).ToList();
            var _provisionWtResult = new List<ProvisioningWt>();


            foreach (var journalEntryGroup_ in journalEntryGroup.ToList())
            {
                // Matching calls Equals on each entry's Project value, in contrast to the == and
                // static Equals forms used by the other methods.
                var journalEntry = journalEntries.Where(c => c.Project.Equals(journalEntryGroup_.Project)).ToList();
                var provWt = provisionWt.SingleOrDefault(c => c.TaxTypeId == _wtType.Id);

                if (provWt != null)
                {
                    var targetEntry = new ProvisioningWt(provWt)
                    {
                        SourceCardCode = journalEntryGroup_.CardCode ?? string.Empty,
                        JournalEntries = journalEntry
                    };

                    _provisionWtResult.Add(targetEntry);
                }
            }

            return _provisionWtResult;
        }

        /// <summary>
        /// Groups by the combination of Project, CardCode and BPLId, so each result holds entries
        /// that agree on all three.
        /// </summary>
        public List<ProvisioningWt> AgruparPorPnProjetoFilial(List<ProvisioningJournalEntry> journalEntries, List<ProvisioningWt> provisionWt)
        {
            // The anonymous-type key compares its properties by value, so two entries fall in the
            // same group only when all three fields are equal.
            var journalEntryGroup = journalEntries.GroupBy(c => new { c.Project, c.CardCode, c.BPLId }).Select(x =>
               new ProvisioningJournalEntry
               {
                   TransId = x.FirstOrDefault().TransId,
                   CardCode = x.FirstOrDefault().CardCode,
                   Account = x.FirstOrDefault().Account,
                   LineMemo = x.FirstOrDefault().LineMemo,
                   RefDate = x.FirstOrDefault().RefDate,
                   Credit = x.Sum(s => s.Credit),
                   Debit = x.Sum(s => s.Debit),
                   Saldo = x.Sum(s => s.Saldo),
                   Project = x.FirstOrDefault().Project,
                   BPLId = x.FirstOrDefault().BPLId,
               }).ToList();
            var _provisionWtResult = new List<ProvisioningWt>();

            foreach (var journalEntryGroup_ in journalEntryGroup.ToList())
            {
                // Repeats the three-field match of the key so that each result gets exactly the
                // raw entries of its group.
                var journalEntry = journalEntries.Where(c => c.CardCode == journalEntryGroup_.CardCode && c.Project.Equals(journalEntryGroup_.Project) && c.BPLId.Equals(journalEntryGroup_.BPLId)).ToList();
                var provWt = provisionWt.SingleOrDefault(c => c.TaxTypeId == _wtType.Id);

                if (provWt != null)
                {
                    var targetEntry = new ProvisioningWt(provWt)
                    {
                        SourceCardCode = journalEntryGroup_.CardCode ?? string.Empty,
                        JournalEntries = journalEntry
                    };

                    _provisionWtResult.Add(targetEntry);
                }
            }

            return _provisionWtResult;
        }

        /// <summary>
        /// Produces one ProvisioningWt per distinct BPLId; entries from different partners in the
        /// same BPLId share one result.
        /// </summary>
        public List<ProvisioningWt> AgruparPorFilial(List<ProvisioningJournalEntry> journalEntries, List<ProvisioningWt> provisionWt)
        {
            var journalEntryGroup = journalEntries.GroupBy(c => c.BPLId).Select(x =>
               new ProvisioningJournalEntry
               {
                   TransId = x.FirstOrDefault().TransId,
                   CardCode = x.FirstOrDefault().CardCode,
                   Account = x.FirstOrDefault().Account,
                   LineMemo = x.FirstOrDefault().LineMemo,
                   RefDate = x.FirstOrDefault().RefDate,
                   Credit = x.Sum(s => s.Credit),
                   Debit = x.Sum(s => s.Debit),
                   Saldo = x.Sum(s => s.Saldo),
                   Project = x.FirstOrDefault().Project,
                   BPLId = x.FirstOrDefault().BPLId,
               }).ToList();
            var _provisionWtResult = new List<ProvisioningWt>();


            foreach (var journalEntryGroup_ in journalEntryGroup.ToList())
            {
                // Uses the same BPLId equality as the grouping key to pick this group's raw
                // entries.
                var journalEntry = journalEntries.Where(c => c.BPLId.Equals(journalEntryGroup_.BPLId)).ToList();
                var provWt = provisionWt.SingleOrDefault(c => c.TaxTypeId == _wtType.Id);

                if (provWt != null)
                {
                    var targetEntry = new ProvisioningWt(provWt)
                    {
                        SourceCardCode = journalEntryGroup_.CardCode ?? string.Empty,
                        JournalEntries = journalEntry
                    };

                    _provisionWtResult.Add(targetEntry);
                }
            }

            return _provisionWtResult;
        }

        /// <summary>
        /// Produces one ProvisioningWt per distinct Account; SourceCardCode comes from the first
        /// entry under that account.
        /// </summary>
        public List<ProvisioningWt> AgruparPorContaContabil(List<ProvisioningJournalEntry> journalEntries, List<ProvisioningWt> provisionWt)
        {
            var journalEntryGroup = journalEntries.GroupBy(c => c.Account).Select(x =>
               new ProvisioningJournalEntry
               {
                   TransId = x.FirstOrDefault().TransId,
                   CardCode = x.FirstOrDefault().CardCode,
                   Account = x.FirstOrDefault().Account,
                   LineMemo = x.FirstOrDefault().LineMemo,
                   RefDate = x.FirstOrDefault().RefDate,
                   Credit = x.Sum(s => s.Credit),
                   Debit = x.Sum(s => s.Debit),
                   Saldo = x.Sum(s => s.Saldo),
                   Project = x.FirstOrDefault().Project,
                   BPLId = x.FirstOrDefault().BPLId,
               }).ToList();
            var _provisionWtResult = new List<ProvisioningWt>();

            foreach (var journalEntryGroup_ in journalEntryGroup.ToList())
            {
                // Selects the raw entries whose Account equals the group's Account.
                var journalEntry = journalEntries.Where(c => c.Account == journalEntryGroup_.Account).ToList();
                var provWt = provisionWt.SingleOrDefault(c => c.TaxTypeId == _wtType.Id);

                if (provWt != null)
                {
                    var targetEntry = new ProvisioningWt(provWt)
                    {
                        SourceCardCode = journalEntryGroup_.CardCode ?? string.Empty,
                        JournalEntries = journalEntry
                    };

                    _provisionWtResult.Add(targetEntry);
                }
            }
            return _provisionWtResult;
        }

        /// <summary>
        /// Produces one ProvisioningWt per distinct OcrCode; unlike the other summaries, this one
        /// also carries OcrCode so that the filter below can read it.
        /// </summary>
        public List<ProvisioningWt> AgruparPorCentroDeCusto(List<ProvisioningJournalEntry> journalEntries, List<ProvisioningWt> provisionWt)
        {
            // Entries with a null OcrCode form their own group, because GroupBy accepts null keys.
            var journalEntryGroup = journalEntries.GroupBy(c => c.OcrCode).Select(x =>
               new ProvisioningJournalEntry
               {
                   TransId = x.FirstOrDefault().TransId,
                   CardCode = x.FirstOrDefault().CardCode,
                   Account = x.FirstOrDefault().Account,
                   LineMemo = x.FirstOrDefault().LineMemo,
                   RefDate = x.FirstOrDefault().RefDate,
                   Credit = x.Sum(s => s.Credit),
                   Debit = x.Sum(s => s.Debit),
                   Saldo = x.Sum(s => s.Saldo),
                   Project = x.FirstOrDefault().Project,
                   BPLId = x.FirstOrDefault().BPLId,
                   OcrCode = x.FirstOrDefault().OcrCode,
               }).ToList();
            var _provisionWtResult = new List<ProvisioningWt>();


            foreach (var journalEntryGroup_ in journalEntryGroup.ToList())
            {
                // The static object.Equals treats two nulls as equal, so the null-OcrCode group
                // still collects its entries without calling a method on null.
                var journalEntry = journalEntries.Where(c => Equals(c.OcrCode, journalEntryGroup_.OcrCode)).ToList();
                var provWt = provisionWt.SingleOrDefault(c => c.TaxTypeId == _wtType.Id);

                if (provWt != null)
                {
                    var targetEntry = new ProvisioningWt(provWt)
                    {
                        SourceCardCode = journalEntryGroup_.CardCode ?? string.Empty,
                        JournalEntries = journalEntry
                    };

                    _provisionWtResult.Add(targetEntry);
                }
            }
            return _provisionWtResult;
        }

        /// <summary>
        /// Stores the tax type and then picks exactly one grouping by a fixed priority. The
        /// combined partner, project and branch grouping comes first, then partner, project, branch
        /// and account alone.
        /// </summary>
        public List<ProvisioningWt> Agrupar(List<ProvisioningJournalEntry> journalEntries, List<ProvisioningWt> provisionWt, WtType wtTypes)
        {
            // Must happen before any grouping method runs, because each method looks up its
            // template through _wtType.Id.
            _wtType = wtTypes;

            // When none of the four flags is set, all entries are treated as one tax-type group.
            if (!wtTypes.AgruparPn && !wtTypes.AgruparPorProjeto && !wtTypes.AgruparPorFilial && !wtTypes.AgruparPorContaContabil)
            {
                // Overwrites ImpostoID on the caller's own entry objects, so the change remains
                // visible after the call.
                journalEntries.ForEach(c => c.ImpostoID = wtTypes.Id);
                return AgruparTipoImposto(journalEntries, provisionWt);
            }

            // The combined grouping applies only when all three flags are set. With only AgruparPn
            // and AgruparPorProjeto set, the next check groups by partner alone.
            if (wtTypes.AgruparPn && wtTypes.AgruparPorProjeto && wtTypes.AgruparPorFilial)
                return AgruparPorPnProjetoFilial(journalEntries, provisionWt);

            // AgruparPn takes priority over project, branch and account when the three-way
            // combination is not complete.
            if (wtTypes.AgruparPn)
                return AgruparPorPn(journalEntries, provisionWt);

            // Reached only when AgruparPn is false; any project grouping here ignores
            // AgruparPorFilial and AgruparPorContaContabil.
            if (wtTypes.AgruparPorProjeto)
                return AgruparPorProjeto(journalEntries, provisionWt);

            if (wtTypes.AgruparPorFilial)
                return AgruparPorFilial(journalEntries, provisionWt);

            if (wtTypes.AgruparPorContaContabil)
                return AgruparPorContaContabil(journalEntries, provisionWt);

            return provisionWt;
        }
    }
}
