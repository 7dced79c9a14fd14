/*
 * Plain data holder describing a user-defined object. It carries the object's table, code and
 * name, yes/no flags for the operations it allows, and its object type. It also holds nested lists
 * of related Udo entries and of user fields.
 */
using System.Collections.Generic;
using SAPbobsCOM;

namespace GaldeZa.DI.SboUserTables
{
    public class Udo
    {
        public string TableName { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public BoYesNoEnum Cancel { get; set; }
        public BoYesNoEnum Close { get; set; }
        public BoYesNoEnum CreateDefaultForm { get; set; }
        public BoYesNoEnum Delete { get; set; }
        public BoYesNoEnum Find { get; set; }
        public BoYesNoEnum YearTransfer { get; set; }
        public BoYesNoEnum ManageSeries { get; set; }
        public BoUDOObjType ObjectType { get; set; }
        public BoYesNoEnum EnableEnhancedform { get; set; }
        public string TabelaPai { get; set; }
        public string FromSrf { get; set; }
        public List<Udo> ListaUdos { get; set; }
        public List<Udo> Filhos { get; set; }
        public List<UserField> Fields { get; set; }
    }
}
