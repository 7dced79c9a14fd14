/*
 * Maps a settings table holding an integer Id key and one boolean flag, CarregarModelo2122. When
 * the base reports that the table was created, a default row with the flag false is inserted into
 * the same database. ObterConfiguracoes reads the stored row or, when none matches, returns an
 * unsaved default with the flag false, so callers always get a non-null object.
 */
using System;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Entidades
{
    public class ConfiguracoesGerais : Obberel.DI.TableAdapter
    {
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_CarregarModelo2122 = new TableAdapterField(FieldsName.CarregarModelo2122, FieldsDescription.CarregarModelo2122, DbType.Boolean);

        public ConfiguracoesGerais() : base(Definition.TableName)
        {
            base.OnAfterCreate += new Obberel.DI.TableAdapterEventHandler(ConfiguracoesGerais_OnAfterCreate);
        }

        /// <summary>
        /// Adds a separate new instance rather than this one; copying DBName makes the default row
        /// go to the database this adapter points at.
        /// </summary>
        private void ConfiguracoesGerais_OnAfterCreate(object Sender, Obberel.DI.TableAdapterEventArgs e)
        {
            new ConfiguracoesGerais()
            {
                DBName = base.DBName,
                CarregarModelo2122 = false
            }.Add();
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

        public bool CarregarModelo2122
        {
            get
            {
                return m_CarregarModelo2122.GetBool();
            }
            set
            {
                m_CarregarModelo2122.Value = value;
            }
        }

        #region Declaração de Constantes

        public struct Definition
        {
            public static readonly string TableName = "ConfiguracoesGerais";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string CarregarModelo2122 = "CarregarModelo2122";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string CarregarModelo2122 = "CarregarModelo2122";
        }
        #endregion

        #region Métodos Estáticos
        public static ConfiguracoesGerais ObterConfiguracoes()
        {
            var configuracoes = DBGaldeZa.GetAll<ConfiguracoesGerais>().FirstOrDefault(c => c.GetByKey());
            // The fallback object is never added here, so a caller that changes it must save it
            // for the change to last.
            if (configuracoes == null)
            {
                configuracoes = new ConfiguracoesGerais();
                configuracoes.CarregarModelo2122 = false;
            }

            return configuracoes;
        }

        #endregion
    }
}
