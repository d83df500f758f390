-- The stored jobs, for JobUploaderToDB (sp_JobsInsert), DBJobDataSource and JobListFromDB: a job's modes, sheet
-- length and lock, the standard type of its sheet sides and the ink keys turned off on each side. A job belongs to
-- the project stored for it by DBCurrentProjectDataSource (a tblprojects row with its jbid).
CREATE TABLE IF NOT EXISTS tbljobs (jbid serial PRIMARY KEY, jbname text NOT NULL, jbisactualmode boolean,
    jbsheetlength double precision, jbisdensityonly boolean, jbispolarized boolean, jblockedby text);
CREATE TABLE IF NOT EXISTS tblsheetsidestandardtypes (ssid integer PRIMARY KEY, ssstandardtype integer);
CREATE TABLE IF NOT EXISTS tblinkwellkeysoffstatus (iwksiwssid integer NOT NULL, iwksiwnumber integer NOT NULL,
    iwkszonumber integer NOT NULL);

CREATE OR REPLACE FUNCTION sp_jobsinsert(jbname text, jbisactualmode boolean, jbsheetlength double precision,
    jbisdensityonly boolean, jbispolarized boolean) RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tbljobs (jbname, jbisactualmode, jbsheetlength, jbisdensityonly, jbispolarized)
   VALUES (jbname, jbisactualmode, jbsheetlength, jbisdensityonly, jbispolarized) RETURNING jbid $$;

CREATE OR REPLACE FUNCTION sp_jobsselect(jbid integer) RETURNS TABLE ("jbName" text, "jbIsActualMode" boolean,
    "jbSheetLength" double precision, "jbIsDensityOnly" boolean, "jbIsPolarized" boolean) LANGUAGE sql AS
$$ SELECT j.jbname, j.jbisactualmode, j.jbsheetlength, j.jbisdensityonly, j.jbispolarized FROM tbljobs j
   WHERE j.jbid = sp_jobsselect.jbid $$;

-- A station locks a job it opens; a job another station holds is refused.
CREATE OR REPLACE FUNCTION sp_jobslock(jbid integer, jblockedby text) RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    holder text;
BEGIN
    SELECT j.jblockedby INTO holder FROM tbljobs j WHERE j.jbid = sp_jobslock.jbid;
    IF NOT FOUND THEN
        RAISE EXCEPTION 'There is no job with the ID %.', sp_jobslock.jbid;
    END IF;
    IF holder IS NOT NULL AND holder <> sp_jobslock.jblockedby THEN
        RAISE EXCEPTION 'The job is open on %.', holder;
    END IF;
    UPDATE tbljobs j SET jblockedby = sp_jobslock.jblockedby WHERE j.jbid = sp_jobslock.jbid;
END $$;

CREATE OR REPLACE FUNCTION sp_sheetsidestandardtypeupdate(ssid integer, ssstandardtype integer) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblsheetsidestandardtypes (ssid, ssstandardtype) VALUES (ssid, ssstandardtype)
   ON CONFLICT (ssid) DO UPDATE SET ssstandardtype = EXCLUDED.ssstandardtype $$;

CREATE OR REPLACE FUNCTION sp_inkwellkeysoffstatusinsert(iwksiwssid integer, iwksiwnumber integer, iwkszonumber integer)
    RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblinkwellkeysoffstatus (iwksiwssid, iwksiwnumber, iwkszonumber) VALUES (iwksiwssid, iwksiwnumber, iwkszonumber) $$;

CREATE OR REPLACE FUNCTION sp_inkwellkeysoffstatuspersheetsideselect(iwksiwssid integer)
    RETURNS TABLE ("iwkszoNumber" integer, "iwksiwNumber" integer) LANGUAGE sql AS
$$ SELECT k.iwkszonumber, k.iwksiwnumber FROM tblinkwellkeysoffstatus k WHERE k.iwksiwssid = sp_inkwellkeysoffstatuspersheetsideselect.iwksiwssid $$;

-- The job list: the projects that have jobs, a project's jobs, a job's id. A job's project is the row the project
-- store (db/library.sql, loaded later, hence plpgsql) writes to tblprojects with the job's jbid.
CREATE OR REPLACE FUNCTION sp_jobprojectnamesselect() RETURNS TABLE ("pjName" text) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT DISTINCT p.pjname FROM tblprojects p JOIN tbljobs j ON j.jbid = p.jbid ORDER BY p.pjname;
END $$;

CREATE OR REPLACE FUNCTION sp_jobnamesselectforproject(pjname text) RETURNS TABLE ("jbName" text) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT j.jbname FROM tblprojects p JOIN tbljobs j ON j.jbid = p.jbid
        WHERE p.pjname = sp_jobnamesselectforproject.pjname ORDER BY j.jbname;
END $$;

CREATE OR REPLACE FUNCTION sp_jobidselect(jbname text, pjname text) RETURNS TABLE ("jbID" integer) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT max(j.jbid) FROM tblprojects p JOIN tbljobs j ON j.jbid = p.jbid
        WHERE p.pjname = sp_jobidselect.pjname AND j.jbname = sp_jobidselect.jbname;
END $$;

-- JobLoader: whether a template project measures density only until an OK sheet is set.
CREATE OR REPLACE FUNCTION sp_templateprojectusedensityonlyduringmakereadyselect(pjname text)
    RETURNS TABLE ("pjUseDensityOnlyDuringMakeReady" boolean) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT p.pjusedensityonlyduringmakeready FROM tblprojects p
        WHERE p.pjname = sp_templateprojectusedensityonlyduringmakereadyselect.pjname AND p.jbid IS NULL LIMIT 1;
END $$;

-- A job's project (DBCurrentProjectDataSource.LoadProject), in the five result sets of sp_templateprojectsselect
-- (db/library.sql): the job's rows name their inks, paper, colour bars and press by id.
CREATE OR REPLACE FUNCTION sp_projectsselect(pjname text, jbid integer) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    p tblprojects;
    frontinks refcursor;
    backinks refcursor;
    frontside refcursor;
    backside refcursor;
    project refcursor;
BEGIN
    SELECT * INTO p FROM tblprojects t WHERE t.pjname = sp_projectsselect.pjname AND t.jbid = sp_projectsselect.jbid;
    OPEN frontinks FOR SELECT c.coname AS "coName", g.cogrname AS "cogrName", i.iwnumber AS "iwNumber",
        i.iwisselectedformakeok AS "iwIsSelectedForMakeOK" FROM tblinkwells i JOIN tblcolors c ON c.coid = i.iwcoid
        JOIN tblcolorgroups g ON g.cogrid = c.cogrid WHERE i.iwssid = p.pjssidfront ORDER BY i.iwnumber;
    RETURN NEXT frontinks;
    OPEN backinks FOR SELECT c.coname AS "coName", g.cogrname AS "cogrName", i.iwnumber AS "iwNumber",
        i.iwisselectedformakeok AS "iwIsSelectedForMakeOK" FROM tblinkwells i JOIN tblcolors c ON c.coid = i.iwcoid
        JOIN tblcolorgroups g ON g.cogrid = c.cogrid WHERE i.iwssid = p.pjssidback ORDER BY i.iwnumber;
    RETURN NEXT backinks;
    OPEN frontside FOR SELECT g.cogrname AS "cogrName", c.coname AS "coName", top.cbname AS "cbNameTop",
        bottom.cbname AS "cbNameBottom", s.ssisgripper AS "ssIsGripper", s.sswidetolfactor AS "ssWideTolFactor", s.ssid AS "ssID"
        FROM tblsheetsides s LEFT JOIN tblcolors c ON c.coid = s.sscopaperid LEFT JOIN tblcolorgroups g ON g.cogrid = c.cogrid
        LEFT JOIN tblcolorbars top ON top.cbid = s.sscbidtop LEFT JOIN tblcolorbars bottom ON bottom.cbid = s.sscbidbottom
        WHERE s.ssid = p.pjssidfront;
    RETURN NEXT frontside;
    OPEN backside FOR SELECT g.cogrname AS "cogrName", c.coname AS "coName", top.cbname AS "cbNameTop",
        bottom.cbname AS "cbNameBottom", s.ssisgripper AS "ssIsGripper", s.sswidetolfactor AS "ssWideTolFactor", s.ssid AS "ssID"
        FROM tblsheetsides s LEFT JOIN tblcolors c ON c.coid = s.sscopaperid LEFT JOIN tblcolorgroups g ON g.cogrid = c.cogrid
        LEFT JOIN tblcolorbars top ON top.cbid = s.sscbidtop LEFT JOIN tblcolorbars bottom ON bottom.cbid = s.sscbidbottom
        WHERE s.ssid = p.pjssidback;
    RETURN NEXT backside;
    OPEN project FOR SELECT r.psname AS "prName", t.pjuseminuspaper AS "pjUseMinusPaper", t.pjdensitystatus AS "pjDensityStatus",
        t.pjillumobs AS "pjIllumObs", t.pjrestateallsheetonok AS "pjReStateAllSheetOnOK",
        t.pjusedensityonlyduringmakeready AS "pjUseDensityOnlyDuringMakeReady", t.pjassumepaperbeforefirstpatch AS "pjAssumePaperBeforeFirstPatch",
        t.pjdefaultdeltaecalc AS "pjDefaultDeltaECalc", t.pjldeltaecmc AS "pjLDeltaECMC", t.pjcdeltaecmc AS "pjCDeltaECMC",
        t.pjkldeltaecie94 AS "pjKLDeltaECIE94", t.pjkcdeltaecie94 AS "pjKCDeltaECIE94", t.pjkldeltaecie2000 AS "pjKLDeltaECIE2000",
        t.pjkcdeltaecie2000 AS "pjKCDeltaECIE2000", t.pjcompensationfactorfordotgain AS "pjCompensationFactorForDotGain",
        t.pjprofilingtargetid AS "pjProfilingTargetID", t.pjverbalcolortype AS "pjVerbalColorType", t.pjsheetlength AS "pjSheetLength",
        t.pjpaperalignmentoffset AS "pjPaperAlignmentOffset", t.pjpaperalignmentonpress AS "pjPaperAlignmentOnPress", t.pjid AS "pjID",
        t.jbid AS "pjjbID"
        FROM tblprojects t LEFT JOIN tblpresses r ON r.psid = t.pjprid WHERE t.pjid = p.pjid;
    RETURN NEXT project;
END $$;

-- A job's project notes (the job's project stores none of its own).
CREATE OR REPLACE FUNCTION sp_projectnotesselect(pnpjid integer) RETURNS TABLE ("notText" text) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT n.nottext FROM tblprojectnotes n WHERE n.pnpjid = sp_projectnotesselect.pnpjid;
END $$;

-- Whether a job's project has profiling environment and options rows.
CREATE OR REPLACE FUNCTION sp_profilingenvironmentsselect(pjid integer) RETURNS TABLE ("pjID" integer) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT e.pjid FROM tblprofilingenvironments e WHERE e.pjid = sp_profilingenvironmentsselect.pjid;
END $$;

CREATE OR REPLACE FUNCTION sp_profilingoptionsselect(pjid integer) RETURNS TABLE ("pjID" integer) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT o.pjid FROM tblprofilingoptions o WHERE o.pjid = sp_profilingoptionsselect.pjid;
END $$;

-- A job side's sheets, in sheet order, for JobLoaderFromDB.
CREATE OR REPLACE FUNCTION sp_sheetsselect(ssid integer) RETURNS TABLE ("shID" integer, "snNumber" integer, "shState" integer,
    "shScanningDateTime" timestamp, "shIsEmpty" boolean, "shMemo" text) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT s.shid, s.snnumber, s.shstate, s.shscanningdatetime, s.shisempty, s.shmemo FROM tblsheets s
        WHERE s.ssid = sp_sheetsselect.ssid ORDER BY s.snnumber;
END $$;

-- A job's colours, and each colour's targets and tolerances with its patch type and ink well (a solid's own well,
-- a tint's or overprint's first ink's; 0 for the paper), for JobLoaderFromDB.LoadTarTols.
CREATE OR REPLACE FUNCTION sp_colorsselectallforjob(jbid integer) RETURNS TABLE ("coID" integer, "coName" text) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT c.coid, c.coname FROM tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
        WHERE g.jbid = sp_colorsselectallforjob.jbid;
END $$;

CREATE OR REPLACE FUNCTION sp_tartolsselectforcolor(coid integer) RETURNS TABLE ("attType" integer, "ttTarget" double precision,
    "ttActionTolerance" double precision, "ttControlTolerance" double precision, "cotType" integer, "iwNumber" integer)
    LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT t.atttype, t.tttarget, t.ttactiontolerance, t.ttcontroltolerance, c.cottype,
        COALESCE((SELECT min(i.iwnumber) FROM tblinkwells i WHERE i.iwcoid = c.coid),
                 (SELECT min(i.iwnumber) FROM tblinkwells i JOIN tblcolors s ON s.coid = i.iwcoid
                  WHERE s.coname = (SELECT c1.coname FROM tblcolors c1 WHERE c1.coid = c.cocolor1id) AND s.cogrid = c.cogrid), 0)
        FROM tbltartols t JOIN tblcolors c ON c.coid = t.coid WHERE t.coid = sp_tartolsselectforcolor.coid;
END $$;
