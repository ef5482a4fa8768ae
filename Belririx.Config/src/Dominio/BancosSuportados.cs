namespace Belririx.Config.Dominio
{
    /// <summary>
    /// Banco suportados pelo hibernate
    /// </summary>
    public enum BancosSuportados
    {
        /// <summary>
        /// Firebird
        /// </summary>
        Firebird = 0,

        /// <summary>
        /// MySQL 2.60
        /// </summary>
        MySql = 1,

        /// <summary>
        /// Microsoft SQL Server 2008
        /// </summary>
        SQLServer2008 = 2,

        /// <summary>
        /// ORACLE 10g
        /// </summary>
        Oracle10g = 3,
        
        /// <summary>
        /// PostGree
        /// </summary>
        PostGree = 4,

        /// <summary>
        /// Microsoft SQL Server 2005
        /// </summary>
        SQLServer2005 = 5,
        
        /// <summary>
        /// Oracle 9i
        /// </summary>
        Oracle9i = 6,
        
        /// <summary>
        /// Oracle 8i
        /// </summary>
        Oracle8i = 7,

        /// <summary>
        /// Microsoft SQL Server 2000
        /// </summary>
        SQLServer2000 = 8,

        /// <summary>
        /// Informix
        /// </summary>
        Informix = 9,        

        /// <summary>
        /// Sybase
        /// </summary>
        Sybase = 10,

        /// <summary>
        /// Firebird Dialect1
        /// </summary>
        FirebirdDialect1 = 11,

        /// <summary>
        /// Firebird Embedded
        /// </summary>
        FirebirdEmbedded = 12,

        /// <summary>
        /// PostgreSQL 9 com SSL
        /// </summary>
        PostgreSql9SSL = 13,

        /// <summary>
        /// Outro
        /// </summary>
        Outro = 99
    }
}
