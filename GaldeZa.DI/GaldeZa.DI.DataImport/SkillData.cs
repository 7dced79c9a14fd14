/*
 * Lists the four SKILL Fiscal imports in a fixed order, including two NFe imports built with the
 * arguments 1 and 2, and builds a new list on each read.
 */
namespace GaldeZa.DI.DataImport
{
    using System.Collections.Generic;

    public class SkillData : IData
    {
        public string Name => "SKILL Fiscal";

        public List<IImport> All => new List<IImport>
        {
            new SkillNfeImport(1),
            new SkillDiImport(),
            new SkillNfeInImport(2),
            new SkillDisablingImport()
        };
    }
}
