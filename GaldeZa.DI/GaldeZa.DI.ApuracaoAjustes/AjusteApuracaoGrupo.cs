/*
 * Maps the AjusteApuracaoGrupo table, whose IDs are the values AjusteApuracao rows store in their
 * Grupo column. When the base adapter raises OnAfterCreate, seven groups with IDs 0 to 5 and 9 are
 * written in one SaveLines call, and GetByKey loads a single group by its ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.ApuracaoAjustes
{
    public class AjusteApuracaoGrupo : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descricao";
        }

        public AjusteApuracaoGrupo() : base("AjusteApuracaoGrupo",false)
        {
            OnAfterCreate += AjusteApuracaoGrupo_OnAfterCreate;
        }

        /// <summary>
        /// The key is declared as DbType.Int32, while the ID property below is a string, so the
        /// seed code assigns IDs as text such as "0".
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.Int32, 10, null, true, false);
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, null, 60);

        /// <summary>
        /// As in the codes seeder, each group gets its own instance from CreateObject because data
        /// keeps references to the earlier ones.
        /// </summary>
        private void AjusteApuracaoGrupo_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {
            var data = new List<AjusteApuracaoGrupo>();
            var obj = DBTaxOne.CreateObject<AjusteApuracaoGrupo>();

            obj.ID = "0";
            obj.Descricao = "Outros de Débitos ";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracaoGrupo>();
            obj.ID = "1";
            obj.Descricao = "Estorno de Créditos ";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracaoGrupo>();
            obj.ID = "2";
            obj.Descricao = "Outros Créditos";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracaoGrupo>();
            obj.ID = "3";
            obj.Descricao = "Estorno de Débitos";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracaoGrupo>();
            obj.ID = "4";
            obj.Descricao = "Deduções do Imposto Apurado";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracaoGrupo>();
            obj.ID = "5";
            obj.Descricao = "Débitos Especiais";
            data.Add(obj);

            obj = DBTaxOne.CreateObject<AjusteApuracaoGrupo>();
            obj.ID = "9";
            obj.Descricao = "Outros Ajustes Demonstrativos";
            data.Add(obj);

            SaveLines(data);
        }
        public string ID
        {
            get
            {
                return m_ID.GetString();
            }
            set
            {
                m_ID.Value = value;
            }
        }

        public string Descricao
        {
            get
            {
                return m_Descricao.GetString();
            }
            set
            {
                m_Descricao.Value = value;
            }
        }
        /// <summary>
        /// Assigns ID first because the base lookup takes no argument; its result is passed through
        /// unchanged.
        /// </summary>
        public bool GetByKey(string pID)
        {
            ID = pID;
            return GetByKey();
        }
    }
}
