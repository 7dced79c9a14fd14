/*
 * Maps one DIMPRegistro1220 row to typed properties through TableAdapter; this is the child side
 * of DIMPRegistro1200. DIMPRegistro1200.PreencherLinhas filters on the DIMPRegistro1200Id column,
 * using the name taken from FieldsName here. Names and captions sit in nested string structs, and
 * the private fields pair them with a type or a number. The properties convert through typed
 * getters and assign Value, and ObterColunasExcel gives the name-to-caption pairs for spreadsheet
 * headings.
 */
namespace GaldeZa.DI.DIMP.Dominio
{
    /// <summary>
    /// Holds no reference to its parent object; the only link is the integer in DIMPRegistro1200Id.
    /// </summary>
    public class DIMPRegistro1220 : Obberel.DI.TableAdapter
    {
        #region Definições
        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro1220";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// DIMPRegistro1200.PreencherLinhas passes this string as its filter column, so it must
            /// keep naming the column that stores the parent's Id.
            /// </summary>
            public static readonly string DIMPRegistro1200Id = "DIMPRegistro1200Id";
            public static readonly string UFDestinatario = "UFDestinatario";
            public static readonly string ChaveNF = "ChaveNF";
            public static readonly string CNPJDestinatario = "CNPJDestinatario";
            public static readonly string CPFDestinatario = "CPFDestinatario";
            public static readonly string IdDestinatario = "IdDestinatario";
            public static readonly string IdPedido = "IdPedido";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPRegistro1200Id = "Código Registro 1200";
            public static readonly string UFDestinatario = "UF Destinatário";
            public static readonly string ChaveNF = "Chave NF";
            public static readonly string CNPJDestinatario = "CNPJ Destinatário";
            public static readonly string CPFDestinatario = "CPF Destinatário";
            public static readonly string IdDestinatario = "Id Destinatário";
            public static readonly string IdPedido = "Id Pedido";
        }
        #endregion

        #region Campos
        readonly Obberel.DI.TableAdapterField _Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Stores the parent's Id as a plain Int32, and nothing in this class checks that such a
        /// parent exists.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _DIMPRegistro1200Id = new Obberel.DI.TableAdapterField(FieldsName.DIMPRegistro1200Id, FieldsDescription.DIMPRegistro1200Id, System.Data.DbType.Int32);
        /// <summary>
        /// UFDestinatario is given 10, where DIMPRegistro1120 gives its UF fields 2; either way,
        /// the setter below stores any string unchanged.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _UFDestinatario = new Obberel.DI.TableAdapterField(FieldsName.UFDestinatario, FieldsDescription.UFDestinatario, 10);
        /// <summary>
        /// ChaveNF takes 44 and the CNPJ and CPF fields take 14 and 11, the same numbers
        /// DIMPRegistro1120 uses for its matching fields.
        /// </summary>
        readonly Obberel.DI.TableAdapterField _ChaveNF = new Obberel.DI.TableAdapterField(FieldsName.ChaveNF, FieldsDescription.ChaveNF, 44);
        readonly Obberel.DI.TableAdapterField _CNPJDestinatario = new Obberel.DI.TableAdapterField(FieldsName.CNPJDestinatario, FieldsDescription.CNPJDestinatario, 14);
        readonly Obberel.DI.TableAdapterField _CPFDestinatario = new Obberel.DI.TableAdapterField(FieldsName.CPFDestinatario, FieldsDescription.CPFDestinatario, 11);
        readonly Obberel.DI.TableAdapterField _IdDestinatario = new Obberel.DI.TableAdapterField(FieldsName.IdDestinatario, FieldsDescription.IdDestinatario, 200);
        readonly Obberel.DI.TableAdapterField _IdPedido = new Obberel.DI.TableAdapterField(FieldsName.IdPedido, FieldsDescription.IdPedido, 200);
        #endregion

        #region Propriedades
        /// <summary>
        /// Passes the table name and false to the base and sets no property, so a new instance is
        /// linked to no DIMPRegistro1200 until DIMPRegistro1200Id is assigned.
        /// </summary>
        public DIMPRegistro1220() : base(Definition.TableName, false) { }

        /// <summary>
        /// Properties keep no copy of their values: getters convert the field content with GetInt32
        /// or GetString, and setters assign Value directly.
        /// </summary>
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int DIMPRegistro1200Id { get => _DIMPRegistro1200Id.GetInt32(); set => _DIMPRegistro1200Id.Value = value; }
        public string UFDestinatario { get => _UFDestinatario.GetString(); set => _UFDestinatario.Value = value; }
        public string ChaveNF { get => _ChaveNF.GetString(); set => _ChaveNF.Value = value; }
        public string CNPJDestinatario { get => _CNPJDestinatario.GetString(); set => _CNPJDestinatario.Value = value; }
        public string CPFDestinatario { get => _CPFDestinatario.GetString(); set => _CPFDestinatario.Value = value; }
        public string IdDestinatario { get => _IdDestinatario.GetString(); set => _IdDestinatario.Value = value; }
        public string IdPedido { get => _IdPedido.GetString(); set => _IdPedido.Value = value; }
        #endregion
        #region Funções

        /// <summary>
        /// Builds a new dictionary on each call with seven of the eight columns; it leaves out Id
        /// but keeps DIMPRegistro1200Id, so the listed columns include the parent key.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> ObterColunasExcel()
        {
            // Add in the initializer throws on a repeated key, so the FieldsName strings used here
            // must stay distinct.
            return new System.Collections.Generic.Dictionary<string, string>()
            {
                { FieldsName.DIMPRegistro1200Id, FieldsDescription.DIMPRegistro1200Id },
                { FieldsName.UFDestinatario, FieldsDescription.UFDestinatario },
                { FieldsName.ChaveNF, FieldsDescription.ChaveNF },
                { FieldsName.CNPJDestinatario, FieldsDescription.CNPJDestinatario },
                { FieldsName.CPFDestinatario, FieldsDescription.CPFDestinatario },
                { FieldsName.IdDestinatario, FieldsDescription.IdDestinatario },
                { FieldsName.IdPedido, FieldsDescription.IdPedido },
            };
        }
        #endregion
    }
}
