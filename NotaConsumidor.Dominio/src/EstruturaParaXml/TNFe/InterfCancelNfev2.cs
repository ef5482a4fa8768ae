/*
 * Carries cancellation data that XML serialization skips, since every property is marked
 * XmlIgnore, including motive, timestamps, protocol number, status code and text, and user.
 */
namespace NotaConsumidor.Dominio.EstruturaParaXml.TNFe
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public class InterfCancelNfev2
    {
        private string dscMotivoCancel;

        private string dscStatusRespSEFAZ;

        [XmlIgnore]
        public virtual string DscMotivoCancel
        {
            get { return this.dscMotivoCancel; }
            // Trims on assignment and keeps null as null, so "  abc " is stored as "abc".
            set { this.dscMotivoCancel = value == null ? null : value.Trim(); }
        }

        [XmlIgnore]
        public virtual DateTime DatHorRegCancel { get; set; }

        [XmlIgnore]
        public virtual long? NumProtocSefaz { get; set; }

        [XmlIgnore]
        public virtual int? CodStatusRespSefaz { get; set; }

        [XmlIgnore]
        public virtual string DscStatusRespSefaz
        {
            get { return this.dscStatusRespSEFAZ; }
            set { this.dscStatusRespSEFAZ = value == null ? null : value.Trim(); }
        }

        [XmlIgnore]
        public virtual DateTime? DatHorProcSefaz { get; set; }

        [XmlIgnore]
        public virtual DateTime? DatRetornCancelNfeErp { get; set; }

        [XmlIgnore]
        public virtual int? CodUfRespSefaz { get; set; }

        [XmlIgnore]
        public virtual string FlgBackupGerado { get; set; }

        [XmlIgnore]
        public virtual string DscUsuarErp { get; set; }

        /// <summary>
        /// True only while no status code is set; once CodStatusRespSefaz holds any value, even 0,
        /// it becomes false.
        /// </summary>
        [XmlIgnore]
        public virtual bool CancelamentoRecebidoERP { get { return !this.CodStatusRespSefaz.HasValue; } }
    }
}
