/*
 * Maps one row of table DIMPRegistro0209, a set of name, address and contact columns linked by
 * DIMPRegistro0200Id, onto typed properties. Each property reads through GetInt32 or GetString on
 * its TableAdapterField and writes by assigning Value, so the fields, not the properties, hold the
 * row's state. FieldsName and FieldsDescription supply the strings used both by the field
 * initializers and by ObterColunasExcel. Editing one name there therefore changes the column a
 * field binds to and the spreadsheet key together.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.DIMP.Dominio
{
    public class DIMPRegistro0209 : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the longer overload. Field initializers run before the
        /// base constructor in C#, so all eleven fields exist by the time TableAdapter's
        /// constructor runs.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _DIMPRegistro0200Id = new TableAdapterField(FieldsName.DIMPRegistro0200Id, FieldsDescription.DIMPRegistro0200Id, DbType.Int32);
        /// <summary>
        /// Text fields take a number instead of a DbType, and where a value has a fixed format the
        /// number matches it: CNPJ 14 digits, CEP 8, CodigoMunicipio 7 (the IBGE municipality
        /// code), UF 2 letters.
        /// </summary>
        private readonly TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 14);
        private readonly TableAdapterField _Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 200);
        private readonly TableAdapterField _Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 200);
        private readonly TableAdapterField _CEP = new TableAdapterField(FieldsName.CEP, FieldsDescription.CEP, 8);
        private readonly TableAdapterField _CodigoMunicipio = new TableAdapterField(FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio, 7);
        private readonly TableAdapterField _UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private readonly TableAdapterField _NomeResponsavel = new TableAdapterField(FieldsName.NomeResponsavel, FieldsDescription.NomeResponsavel, 200);
        private readonly TableAdapterField _Fone = new TableAdapterField(FieldsName.Fone, FieldsDescription.Fone, 50);
        private readonly TableAdapterField _Email = new TableAdapterField(FieldsName.Email, FieldsDescription.Email, 100);

        /// <summary>
        /// The constructor only passes the table name and a flag; the column set comes entirely
        /// from the field initializers above.
        /// </summary>
        public DIMPRegistro0209() : base(Definition.TableName, false) { }
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int DIMPRegistro0200Id { get => _DIMPRegistro0200Id.GetInt32(); set => _DIMPRegistro0200Id.Value = value; }
        public string CNPJ { get => _CNPJ.GetString(); set => _CNPJ.Value = value; }
        public string Nome { get => _Nome.GetString(); set => _Nome.Value = value; }
        public string Endereco { get => _Endereco.GetString(); set => _Endereco.Value = value; }
        public string CEP { get => _CEP.GetString(); set => _CEP.Value = value; }
        public string CodigoMunicipio { get => _CodigoMunicipio.GetString(); set => _CodigoMunicipio.Value = value; }
        public string UF { get => _UF.GetString(); set => _UF.Value = value; }
        public string NomeResponsavel { get => _NomeResponsavel.GetString(); set => _NomeResponsavel.Value = value; }
        public string Fone { get => _Fone.GetString(); set => _Fone.Value = value; }
        public string Email { get => _Email.GetString(); set => _Email.Value = value; }

        /// <summary>
        /// Unlike the 0002, 0300 and 0600 registers, this list keeps the link column
        /// DIMPRegistro0200Id, so it has ten entries: every column except Id. A new dictionary is
        /// built on each call, so a caller may change the returned one without affecting later
        /// calls.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.DIMPRegistro0200Id, FieldsDescription.DIMPRegistro0200Id },
                { FieldsName.CNPJ , FieldsDescription.CNPJ  },
                { FieldsName.Nome , FieldsDescription.Nome  },
                { FieldsName.Endereco , FieldsDescription.Endereco  },
                { FieldsName.CEP , FieldsDescription.CEP  },
                { FieldsName.CodigoMunicipio , FieldsDescription.CodigoMunicipio  },
                { FieldsName.UF , FieldsDescription.UF  },
                { FieldsName.NomeResponsavel , FieldsDescription.NomeResponsavel  },
                { FieldsName.Fone , FieldsDescription.Fone  },
                { FieldsName.Email , FieldsDescription.Email  },
            };
        }
        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro0209";
        }

        /// <summary>
        /// These names must stay unique, because ObterColunasExcel uses them as dictionary keys and
        /// a duplicate would throw while the dictionary is built.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPRegistro0200Id = "DIMPRegistro0200Id";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string Nome = "Nome";
            public static readonly string Endereco = "Endereco";
            public static readonly string CEP = "CEP";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
            public static readonly string UF = "UF";
            public static readonly string NomeResponsavel = "NomeResponsavel";
            public static readonly string Fone = "Fone";
            public static readonly string Email = "Email";


        }

        /// <summary>
        /// Captions are display text only; two entries may share the same text without harm.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPRegistro0200Id = "Código Registro 0200";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string Nome = "Nome";
            public static readonly string Endereco = "Endereço";
            public static readonly string CEP = "CEP";
            public static readonly string CodigoMunicipio = "Código Municipio";
            public static readonly string UF = "UF";
            public static readonly string NomeResponsavel = "Nome Responsável";
            public static readonly string Fone = "Fone";
            public static readonly string Email = "Email";
        }
    }
}
