/*
 * Maps one DIMPRegistro0005 row, the single register of name, address and contact details attached
 * to an escrituração, to typed properties. The link column DIMPEscrituracaoId is the name
 * DIMPEscrituracao passes to DBGaldeZa.GetAll, and that parent keeps only the first matching row
 * or a blank instance. Each column is a TableAdapterField, and each property reads or writes the
 * value through it.
 */
using System;
using System.Data;

namespace GaldeZa.DI.DIMP.Dominio
{
    /// <summary>
    /// Table adapter for register 0005; the constructor passes Definition.TableName with false to
    /// the base, as the parent adapter does.
    /// </summary>
    public class DIMPRegistro0005 : Obberel.DI.TableAdapter
    {
        #region Constructors

        public DIMPRegistro0005() : base(Definition.TableName, false)
        { }

        #endregion

        #region Nested Table structure

        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro0005";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// DIMPEscrituracao passes this column name to DBGaldeZa.GetAll together with its own
            /// Id, so the name must match the column that holds the parent key.
            /// </summary>
            public static readonly string DIMPEscrituracaoId = "DIMPEscrituracaoId";
            public static readonly string NomeFantasia = "NomeFantasia";
            public static readonly string Endereco = "Endereco";
            public static readonly string CEP = "CEP";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
            public static readonly string UF = "UF";
            public static readonly string NomeResponsavel = "NomeResponsavel";
            public static readonly string Fone = "Fone";
            public static readonly string Email = "Email";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPEscrituracaoId = "Código Escrituração";
            public static readonly string NomeFantasia = "Nome Fantasia";
            public static readonly string Endereco = "Endereço";
            public static readonly string CEP = "CEP";
            public static readonly string CodigoMunicipio = "Código Municipio";
            public static readonly string UF = "UF";
            public static readonly string NomeResponsavel = "Nome Responsável";
            public static readonly string Fone = "Fone";
            public static readonly string Email = "Email";
        }

        #endregion

        #region Fields
        /// <summary>
        /// Key field built with the same extra arguments as the parent's Id: 11, a default of
        /// (object)0 and two true flags.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, (object)0, true, true);
        /// <summary>
        /// Holds the owning escrituração's Id; a row whose value differs from the parent's Id is
        /// not loaded with that parent.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _DIMPEscrituracaoId = new Obberel.DI.TableAdapterField(FieldsName.DIMPEscrituracaoId, FieldsDescription.DIMPEscrituracaoId, DbType.Int32);
        private readonly Obberel.DI.TableAdapterField _NomeFantasia = new Obberel.DI.TableAdapterField(FieldsName.NomeFantasia, FieldsDescription.NomeFantasia, 200);
        private readonly Obberel.DI.TableAdapterField _Endereco = new Obberel.DI.TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 200);
        /// <summary>
        /// CEP and CodigoMunicipio are built with a number instead of a DbType, so their properties
        /// return strings through GetString rather than integers.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _CEP = new Obberel.DI.TableAdapterField(FieldsName.CEP, FieldsDescription.CEP, 8);
        private readonly Obberel.DI.TableAdapterField _CodigoMunicipio = new Obberel.DI.TableAdapterField(FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio, 7);
        private readonly Obberel.DI.TableAdapterField _UF = new Obberel.DI.TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private readonly Obberel.DI.TableAdapterField _NomeResponsavel = new Obberel.DI.TableAdapterField(FieldsName.NomeResponsavel, FieldsDescription.NomeResponsavel, 200);
        /// <summary>
        /// Fone and Email share the number 100, while the name and address fields use 200.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _Fone = new Obberel.DI.TableAdapterField(FieldsName.Fone, FieldsDescription.Fone, 100);
        private readonly Obberel.DI.TableAdapterField _Email = new Obberel.DI.TableAdapterField(FieldsName.Email, FieldsDescription.Email, 100);

        #endregion

        #region Properties
        /// <summary>
        /// Each property stores nothing itself; get and set go through the matching field, so the
        /// values the adapter holds and the property values are the same.
        /// </summary>
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        /// <summary>
        /// Set this to the parent escrituração's Id so that the row matches the parent's load
        /// query.
        /// </summary>
        public int DIMPEscrituracaoId { get => _DIMPEscrituracaoId.GetInt32(); set => _DIMPEscrituracaoId.Value = value; }
        public string NomeFantasia { get => _NomeFantasia.GetString(); set => _NomeFantasia.Value = value; }
        public string Endereco { get => _Endereco.GetString(); set => _Endereco.Value = value; }
        public string CEP { get => _CEP.GetString(); set => _CEP.Value = value; }
        public string CodigoMunicipio { get => _CodigoMunicipio.GetString(); set => _CodigoMunicipio.Value = value; }
        public string UF { get => _UF.GetString(); set => _UF.Value = value; }
        public string NomeResponsavel { get => _NomeResponsavel.GetString(); set => _NomeResponsavel.Value = value; }
        public string Fone { get => _Fone.GetString(); set => _Fone.Value = value; }
        public string Email { get => _Email.GetString(); set => _Email.Value = value; }
        #endregion
    }
}
