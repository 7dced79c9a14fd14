/*
 * Holds the indirect-export settings row, which has one flag, ConsiderarUnidadeDeMedida, whose
 * label speaks of purchase quantity times items per unit. ObterParametros returns a stored row
 * when one is found and otherwise a fresh object with the flag off.
 */
using System.Data;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public class ParametrosDaExportacaoIndireta : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ParametrosDaExportacaoIndireta";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ConsiderarUnidadeDeMedida = "ConsiderarUnidadeDeMedida";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string ConsiderarUnidadeDeMedida = "Considerar unidade do estoque (Quantidade compra x Itens por unidade)";
        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_ConsiderarUnidadeDeMedida = new TableAdapterField(FieldsName.ConsiderarUnidadeDeMedida, FieldsDescription.ConsiderarUnidadeDeMedida, DbType.Boolean);

        /// <summary>
        /// Unlike the two other tables in this namespace, this one passes true to the base
        /// constructor.
        /// </summary>
        public ParametrosDaExportacaoIndireta() : base (Definition.TableName, true)
        {
        }

        public ParametrosDaExportacaoIndireta(ParametrosDaExportacaoIndireta parametrosExportacaoIndireta) : this()
        {
            CopyBy(parametrosExportacaoIndireta);
        }

        public int Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }

        public bool ConsiderarUnidadeDeMedida
        {
            get
            {
                return m_ConsiderarUnidadeDeMedida.GetBoolean();
            }
            set
            {
                m_ConsiderarUnidadeDeMedida.Value = value;
            }
        }

        /// <summary>
        /// Scans GetAll and keeps the first entry for which GetByKey returns true. When none does,
        /// it builds a new object with CreateObject, sets the flag and returns it without saving,
        /// so callers get an object rather than null.
        /// </summary>
        public static ParametrosDaExportacaoIndireta ObterParametros()
        {
            var parametros = DBTaxOne.GetAll<ParametrosDaExportacaoIndireta>().FirstOrDefault(c => c.GetByKey());
            if (parametros != null) return parametros;

            parametros = DBTaxOne.CreateObject<ParametrosDaExportacaoIndireta>();
            // Set explicitly so that when no stored row exists, the flag is off whatever the
            // field's initial value.
            parametros.ConsiderarUnidadeDeMedida = false;
            return parametros;
        }
    }
}
