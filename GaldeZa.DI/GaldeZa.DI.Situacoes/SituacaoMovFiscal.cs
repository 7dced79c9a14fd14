/*
 * Defines a lookup table of fiscal-movement situation codes, each a two-character text ID with a
 * description. When the base adapter raises OnAfterCreate, the handler seeds ten rows, "00"
 * through "09", by building fresh instances and handing them together to SaveLines. GetByKey loads
 * one row into the current instance by ID, and GetAll returns every row as new instances ordered
 * by ID.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.Situacoes
{
    public class SituacaoMovFiscal : TableAdapter
    {
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.String, 2, null, true, false);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, null, 200);

        public SituacaoMovFiscal() : base(nameof(SituacaoMovFiscal), false)
        {
            // Because the handler is attached in the constructor, every instance carries it, but
            // the seed rows are built only when OnAfterCreate is raised.
            OnAfterCreate += SituacaoMovFiscal_OnAfterCreate;
        }

        private void SituacaoMovFiscal_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {
            SituacaoMovFiscal entity;
            var lstEntity = new List<SituacaoMovFiscal>();
            // Each seed row is a separate object from DBGaldeZa.CreateObject rather than this
            // instance, so seeding leaves this adapter's own ID and Descricao untouched.
            entity = DBGaldeZa.CreateObject<SituacaoMovFiscal>();
            entity.ID = "00";
            entity.Descricao = "Documento regular";
            lstEntity.Add(entity);
            entity = DBGaldeZa.CreateObject<SituacaoMovFiscal>();
            entity.ID = "01";
            entity.Descricao = "Documento regular extemporaneo";
            lstEntity.Add(entity);
            entity = DBGaldeZa.CreateObject<SituacaoMovFiscal>();
            entity.ID = "02";
            entity.Descricao = "Documento cancelado";
            lstEntity.Add(entity);
            entity = DBGaldeZa.CreateObject<SituacaoMovFiscal>();
            entity.ID = "03";
            entity.Descricao = "Documento cancelado extemporaneo";
            lstEntity.Add(entity);
            entity = DBGaldeZa.CreateObject<SituacaoMovFiscal>();
            entity.ID = "04";
            entity.Descricao = "Nf-e ou CT-e denegado";
            lstEntity.Add(entity);
            entity = DBGaldeZa.CreateObject<SituacaoMovFiscal>();
            entity.ID = "05";
            entity.Descricao = "Nf-e ou CT-e inutilizada";
            lstEntity.Add(entity);
            entity = DBGaldeZa.CreateObject<SituacaoMovFiscal>();
            entity.ID = "06";
            entity.Descricao = "Documento Fiscal complementar";
            lstEntity.Add(entity);
            entity = DBGaldeZa.CreateObject<SituacaoMovFiscal>();
            entity.ID = "07";
            entity.Descricao = "Documento Fiscal complementar extemporaneo";
            lstEntity.Add(entity);
            entity = DBGaldeZa.CreateObject<SituacaoMovFiscal>();
            entity.ID = "08";
            entity.Descricao = "Documento Fiscal emitido com base em Regime Especial ou Norma Específica";
            lstEntity.Add(entity);
            entity = DBGaldeZa.CreateObject<SituacaoMovFiscal>();
            entity.ID = "09";
            entity.Descricao = "Incosistente";
            lstEntity.Add(entity);

            // SaveLines is called once, only after the list holds all ten rows, so the seed rows
            // go through a single call rather than one save per row.
            SaveLines(lstEntity);

        }



        public string ID
        {
            get => m_ID.GetString();
            set => m_ID.Value = value;
        }

        public string Descricao
        {
            get => m_Descricao.GetString();
            set => m_Descricao.Value = value;
        }

        public struct FieldsName
        {
            /// <summary>
            /// Inside the struct, nameof(ID) resolves to this member, so the value is the text
            /// "ID"; renaming the member changes the field name passed to m_ID.
            /// </summary>
            public static readonly string ID = nameof(ID);
            public static readonly string Descricao = nameof(Descricao);
        }

        public bool GetByKey(string pID)
        {
            // The key is written into this instance's ID before the parameterless GetByKey runs,
            // so the lookup uses it; ID stays set to pID whatever the result.
            this.ID = pID;
            return this.GetByKey();
        }

        public List<SituacaoMovFiscal> GetAll()
        {
            TableQuery query = new TableQuery(this, false);
            // The seeded IDs all have two characters with a leading zero, so ordering them as text
            // matches their numeric order, e.g. "02" before "09".
            query.OrderBy.Add(new OrderBy(new QueryParam(m_ID)));

            return FillCollection<SituacaoMovFiscal>(GetData(query).Rows);
        }



    }
}
