-- Tables of the Beltaro Service Pack tool: the runs (LxProcessoSP), their items (LxProcessoSPItem) and the
-- transaction types that say what is done with each file of a pack (LxTipoTransacao). Run once on the database.
CREATE TABLE LxTipoTransacao (
    Id                      INT IDENTITY(1,1) PRIMARY KEY,
    DescricaoTipoTransacao  VARCHAR(100) NOT NULL,
    Extensao                VARCHAR(20) NOT NULL,
    TipoAcao                VARCHAR(20) NOT NULL
);

CREATE TABLE LxProcessoSP (
    Id          INT IDENTITY(1,1) PRIMARY KEY,
    Data        DATETIME NOT NULL,
    SP          VARCHAR(200) NOT NULL,
    Status      INT NOT NULL,
    Usuario     VARCHAR(30) NOT NULL,
    CheckBox    VARCHAR(100) NULL,
    Versao      INT NOT NULL,
    Build       INT NOT NULL
);

CREATE TABLE LxProcessoSPItem (
    IdLxProcessoSP      INT NOT NULL,
    Data                DATETIME NOT NULL,
    Transacao           VARCHAR(800) NOT NULL,
    IdLxTipoTransacao   INT NOT NULL,
    Status              INT NOT NULL,
    Mensagem            VARCHAR(8000) NULL
);

INSERT INTO LxTipoTransacao (DescricaoTipoTransacao, Extensao, TipoAcao)
VALUES  ('Script SQL', '.sql', 'ExecSql'),
        ('Programa', '.exe', 'CopiarArquivo'),
        ('Biblioteca', '.dll', 'CopiarArquivo'),
        ('Configuração', '.config', 'CopiarArquivo');
