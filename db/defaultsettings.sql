-- The default settings new targets start from (DBDefaultSettingsDataSource): a target and tolerances per attribute
-- and patch type, and named values (print contrast, delta E formula, tint percents, gray balance percents).
CREATE TABLE IF NOT EXISTS tbldefaulttartols (atttype integer NOT NULL, pttype integer NOT NULL, tttarget double precision,
    ttactiontolerance double precision, ttcontroltolerance double precision, PRIMARY KEY (atttype, pttype));
CREATE TABLE IF NOT EXISTS tbldefaultsettings (dsname text PRIMARY KEY, dsvalue text);

CREATE OR REPLACE FUNCTION sp_defaulttartolsselect(atttype integer, pttype integer) RETURNS TABLE ("ttTarget" double precision,
    "ttActionTolerance" double precision, "ttControlTolerance" double precision) LANGUAGE sql AS
$$ SELECT t.tttarget, t.ttactiontolerance, t.ttcontroltolerance FROM tbldefaulttartols t
   WHERE t.atttype = sp_defaulttartolsselect.atttype AND t.pttype = sp_defaulttartolsselect.pttype $$;

CREATE OR REPLACE FUNCTION sp_defaulttartolsupdate(atttype integer, pttype integer, tttarget double precision,
    ttactiontolerance double precision, ttcontroltolerance double precision) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tbldefaulttartols VALUES (atttype, pttype, tttarget, ttactiontolerance, ttcontroltolerance)
   ON CONFLICT (atttype, pttype) DO UPDATE SET tttarget = EXCLUDED.tttarget,
   ttactiontolerance = EXCLUDED.ttactiontolerance, ttcontroltolerance = EXCLUDED.ttcontroltolerance $$;

CREATE OR REPLACE FUNCTION sp_defaultsettingsselect(dsname text) RETURNS TABLE ("dsValue" text) LANGUAGE sql AS
$$ SELECT s.dsvalue FROM tbldefaultsettings s WHERE s.dsname = sp_defaultsettingsselect.dsname $$;

CREATE OR REPLACE FUNCTION sp_defaultsettingsupdate(dsname text, dsvalue text) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tbldefaultsettings VALUES (dsname, dsvalue) ON CONFLICT (dsname) DO UPDATE SET dsvalue = EXCLUDED.dsvalue $$;
