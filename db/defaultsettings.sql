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

-- The defaults a new database starts with; settings stored since are left as they are. Delta E 2000 (3), tints
-- of 25, 50 and 75 %, print contrast on the 75 % tint. Each attribute's action and control tolerance, the same for
-- every patch type (0 solid to 6 gray balance); the targets are worked out for each colour (TarTolTargetCalculator).
INSERT INTO tbldefaultsettings VALUES ('DeltaECalculation', '3'), ('TintPercents', '25,50,75'), ('PrintContrast', '75')
ON CONFLICT (dsname) DO NOTHING;
INSERT INTO tbldefaulttartols SELECT a.atttype, p.pttype, 0, a.action, a.control
FROM (VALUES (0, 0.05, 0.10), (1, 2, 4), (2, 2, 4), (3, 2, 4), (4, 3, 5), (5, 2, 4), (6, 2, 4), (7, 2, 4), (8, 3, 5), (9, 3, 6),
    (10, 5, 10), (11, 3, 6), (12, 3, 6), (13, 2, 4), (14, 0.03, 0.05), (15, 2, 4), (17, 0.03, 0.05), (18, 0.03, 0.05),
    (19, 1.5, 3), (20, 0.03, 0.05), (21, 0.03, 0.05), (22, 0.03, 0.05)) a(atttype, action, control), generate_series(0, 6) p(pttype)
ON CONFLICT (atttype, pttype) DO NOTHING;
