/*
 * Maps one row of the DIMPRegistro1120 table onto typed C# properties through the TableAdapter
 * base. The table name, column names and captions are static strings in nested structs. Each
 * private TableAdapterField is built from one name and caption pair plus a type or a number. Each
 * public property reads its field through a typed getter and writes through Value.
 * ObterColunasExcel pairs the same names with their captions for spreadsheet column headings, and
 * the class keeps no state outside the field objects.
 */
namespace GaldeZa.DI.DIMP.Dominio
{
    /// <summary>
    /// Declares no members of its own for reading or writing rows; it gives the table name to the
    /// base constructor and declares the field objects the properties wrap.
    /// </summary>
    public class DIMPRegistro1120 : Obberel.DI.TableAdapter
    {
        #region Definições
        /// <summary>
        /// Holds the table name passed to the base constructor; the struct only groups static
        /// readonly strings and is never instantiated here.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro1120";
        }

        /// <summary>
        /// Each column name is spelled exactly like the property it backs, and each string is used
        /// twice: as the name given to a TableAdapterField and as a key in ObterColunasExcel, so
        /// renaming one changes both.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPRegistro1115Id = "DIMPRegistro1115Id";
            public static readonly string UFDest = "UFDest";
            public static readonly string ChaveNF = "ChaveNF";
            public static readonly string CNPJDest = "CNPJDest";
            public static readonly string CPFDest = "CPFDest";
            public static readonly string IdDest = "IdDest";
            public static readonly string ChaveNFSE = "ChaveNFSE";
            public static readonly string ChaveDCE = "ChaveDCE";
            public static readonly string UFOrigem = "UFOrigem";
            public static readonly string CNPJOrigem = "CNPJOrigem";
            public static readonly string IdPedido = "IdPedido";
            public static readonly string CPFOrigem = "CPFOrigem";
            public static readonly string IdSeller = "IdSeller";
        }

        /// <summary>
        /// Portuguese captions match FieldsName one to one; they are the second argument of each
        /// field and the values in ObterColunasExcel, so editing a caption also changes its
        /// spreadsheet heading.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPRegistro1115Id = "Código Registro 1115";
            public static readonly string UFDest = "UF Destinatário";
            public static readonly string ChaveNF = "Chave NF";
            public static readonly string CNPJDest = "CNPJ Destinatário";
            public static readonly string CPFDest = "CPF Destinatário";
            public static readonly string IdDest = "Id Destinatário";
            public static readonly string ChaveNFSE = "Chave NFSE";
            public static readonly string ChaveDCE = "Chave DCE";
            public static readonly string UFOrigem = "UF Origem";
            public static readonly string CNPJOrigem = "CNPJ Origem";
            public static readonly string IdPedido = "Id Pedido";
            public static readonly string CPFOrigem = "CPF Origem";
            public static readonly string IdSeller = "Id Seller";
        }
        #endregion

        #region Campos
        /// <summary>
        /// Id is the only field built with the seven-argument form: DbType.Int32, then 11, 0 and
        /// two true flags that no other field in this class passes.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// An Int32 column whose name ties it to a 1115 record; nothing in this class loads or
        /// checks that record.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _DIMPRegistro1115Id = new Obberel.DI.TableAdapterField(FieldsName.DIMPRegistro1115Id, FieldsDescription.DIMPRegistro1115Id, System.Data.DbType.Int32);
        /// <summary>
        /// Text columns are built without a DbType and get a bare number instead, and their
        /// properties read them back with GetString; here the number is 2, the same as UFOrigem.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _UFDest = new Obberel.DI.TableAdapterField(FieldsName.UFDest, FieldsDescription.UFDest, 2);
        /// <summary>
        /// ChaveNF, ChaveNFSE and ChaveDCE all take 44, the CNPJ fields take 14 and the CPF fields
        /// take 11, so each destination field has the same number as its origin counterpart.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _ChaveNF = new Obberel.DI.TableAdapterField(FieldsName.ChaveNF, FieldsDescription.ChaveNF, 44);
        readonly Obberel.DI.TableAdapterField _CNPJDest = new Obberel.DI.TableAdapterField(FieldsName.CNPJDest, FieldsDescription.CNPJDest, 14);
        readonly Obberel.DI.TableAdapterField _CPFDest = new Obberel.DI.TableAdapterField(FieldsName.CPFDest, FieldsDescription.CPFDest, 11);
        /// <summary>
        /// The identifier fields IdDest, IdPedido and IdSeller take 200, the largest number given
        /// to any text field in this class.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _IdDest = new Obberel.DI.TableAdapterField(FieldsName.IdDest, FieldsDescription.IdDest, 200);
        readonly Obberel.DI.TableAdapterField _ChaveNFSE = new Obberel.DI.TableAdapterField(FieldsName.ChaveNFSE, FieldsDescription.ChaveNFSE, 44);
        readonly Obberel.DI.TableAdapterField _ChaveDCE = new Obberel.DI.TableAdapterField(FieldsName.ChaveDCE, FieldsDescription.ChaveDCE, 44);
        readonly Obberel.DI.TableAdapterField _UFOrigem = new Obberel.DI.TableAdapterField(FieldsName.UFOrigem, FieldsDescription.UFOrigem, 2);
        readonly Obberel.DI.TableAdapterField _CNPJOrigem = new Obberel.DI.TableAdapterField(FieldsName.CNPJOrigem, FieldsDescription.CNPJOrigem, 14);
        readonly Obberel.DI.TableAdapterField _IdPedido = new Obberel.DI.TableAdapterField(FieldsName.IdPedido, FieldsDescription.IdPedido, 200);
        readonly Obberel.DI.TableAdapterField _CPFOrigem = new Obberel.DI.TableAdapterField(FieldsName.CPFOrigem, FieldsDescription.CPFOrigem, 11);
        readonly Obberel.DI.TableAdapterField _IdSeller = new Obberel.DI.TableAdapterField(FieldsName.IdSeller, FieldsDescription.IdSeller, 200);
        #endregion

        #region Propriedades
        /// <summary>
        /// C# runs instance field initializers before the base constructor call, so all the field
        /// objects above already exist when the table name and false reach TableAdapter.
        /// </summary>
        public DIMPRegistro1120() : base(Definition.TableName, false) { }

        /// <summary>
        /// The property stores nothing itself: the getter converts the field's current content with
        /// GetInt32, and the setter boxes the int into Value.
        /// </summary>
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int DIMPRegistro1115Id { get => _DIMPRegistro1115Id.GetInt32(); set => _DIMPRegistro1115Id.Value = value; }
        /// <summary>
        /// The setter assigns the string unchanged, and this class never tests it against the 2
        /// given to the field.
        /// </summary>
        public string UFDest { get => _UFDest.GetString(); set => _UFDest.Value = value; }
        public string ChaveNF { get => _ChaveNF.GetString(); set => _ChaveNF.Value = value; }
        public string CNPJDest { get => _CNPJDest.GetString(); set => _CNPJDest.Value = value; }
        public string CPFDest { get => _CPFDest.GetString(); set => _CPFDest.Value = value; }
        public string IdDest { get => _IdDest.GetString(); set => _IdDest.Value = value; }
        public string ChaveNFSE { get => _ChaveNFSE.GetString(); set => _ChaveNFSE.Value = value; }
        public string ChaveDCE { get => _ChaveDCE.GetString(); set => _ChaveDCE.Value = value; }
        public string UFOrigem { get => _UFOrigem.GetString(); set => _UFOrigem.Value = value; }
        public string CNPJOrigem { get => _CNPJOrigem.GetString(); set => _CNPJOrigem.Value = value; }
        public string IdPedido { get => _IdPedido.GetString(); set => _IdPedido.Value = value; }
        public string CPFOrigem { get => _CPFOrigem.GetString(); set => _CPFOrigem.Value = value; }
        public string IdSeller { get => _IdSeller.GetString(); set => _IdSeller.Value = value; }
        #endregion
        #region Funções

        /// <summary>
        /// Builds a new dictionary on each call that maps column name to caption, so callers can
        /// change the result without affecting later calls. It lists 13 of the 14 columns and
        /// leaves out Id; for example, the key UFDest maps to the caption UF Destinatário.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> ObterColunasExcel()
        {
            // The collection initializer calls Add for each pair, and Add throws ArgumentException
            // on a repeated key, so every listed FieldsName entry must stay distinct.
            return new System.Collections.Generic.Dictionary<string, string>()
            {
                { FieldsName.DIMPRegistro1115Id, FieldsDescription.DIMPRegistro1115Id },
                { FieldsName.UFDest, FieldsDescription.UFDest },
                { FieldsName.ChaveNF, FieldsDescription.ChaveNF },
                { FieldsName.CNPJDest, FieldsDescription.CNPJDest },
                { FieldsName.CPFDest, FieldsDescription.CPFDest },
                { FieldsName.IdDest, FieldsDescription.IdDest },
                { FieldsName.ChaveNFSE, FieldsDescription.ChaveNFSE },
                { FieldsName.ChaveDCE, FieldsDescription.ChaveDCE },
                { FieldsName.UFOrigem, FieldsDescription.UFOrigem },
                { FieldsName.CNPJOrigem, FieldsDescription.CNPJOrigem },
                { FieldsName.IdPedido, FieldsDescription.IdPedido },
                { FieldsName.CPFOrigem, FieldsDescription.CPFOrigem },
                { FieldsName.IdSeller, FieldsDescription.IdSeller },
            };
        }
        #endregion
    }
}
