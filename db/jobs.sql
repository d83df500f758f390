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
        bottom.cbname AS "cbNameBottom", s.ssisgripper AS "ssIsGripper", s.sswidetolfactor AS "ssWideTolFactor",
        s.sscbalignment AS "ssCBAlignment", s.ssid AS "ssID"
        FROM tblsheetsides s LEFT JOIN tblcolors c ON c.coid = s.sscopaperid LEFT JOIN tblcolorgroups g ON g.cogrid = c.cogrid
        LEFT JOIN tblcolorbars top ON top.cbid = s.sscbidtop LEFT JOIN tblcolorbars bottom ON bottom.cbid = s.sscbidbottom
        WHERE s.ssid = p.pjssidfront;
    RETURN NEXT frontside;
    OPEN backside FOR SELECT g.cogrname AS "cogrName", c.coname AS "coName", top.cbname AS "cbNameTop",
        bottom.cbname AS "cbNameBottom", s.ssisgripper AS "ssIsGripper", s.sswidetolfactor AS "ssWideTolFactor",
        s.sscbalignment AS "ssCBAlignment", s.ssid AS "ssID"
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

-- A stored sheet, its zones, each zone's measured patches and its zone averages, for JobLoaderFromDB. A measured
-- patch is stored by number and colour bar location (0 the side's bottom bar, 1 its top bar); what it is comes from
-- that bar's patch of the number. An imported OK sheet belongs to the side whose OK sheet it is.
CREATE OR REPLACE FUNCTION sp_sheetselect(shid integer) RETURNS TABLE ("shState" integer, "shScanningDateTime" timestamp,
    "shIsEmpty" boolean, "shMemo" text) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT s.shstate, s.shscanningdatetime, s.shisempty, s.shmemo FROM tblsheets s WHERE s.shid = sp_sheetselect.shid;
END $$;

CREATE OR REPLACE FUNCTION sp_zonesselect(zoshid integer) RETURNS TABLE ("zoID" integer, "zoNumber" integer) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT z.zoid, z.zonumber FROM tblzones z WHERE z.zoshid = sp_zonesselect.zoshid ORDER BY z.zonumber;
END $$;

CREATE OR REPLACE FUNCTION sp_measuredpatchesselect(mpchzoid integer) RETURNS TABLE ("mpchWidth" numeric,
    "mpchLocationFromBeginSheet" numeric, "mpchIsDud" boolean, "pchType" smallint, "pchEnabled" boolean, "pchInkWell1" integer,
    "pchTint1" integer, "pchInkWell2" integer, "pchTint2" integer, "pchInkWell3" integer, "pchTint3" integer, "pchNumber" integer,
    "codRefls400" numeric, "codRefls410" numeric, "codRefls420" numeric, "codRefls430" numeric, "codRefls440" numeric, "codRefls450" numeric, "codRefls460" numeric, "codRefls470" numeric, "codRefls480" numeric, "codRefls490" numeric, "codRefls500" numeric, "codRefls510" numeric, "codRefls520" numeric, "codRefls530" numeric, "codRefls540" numeric, "codRefls550" numeric, "codRefls560" numeric, "codRefls570" numeric, "codRefls580" numeric, "codRefls590" numeric, "codRefls600" numeric, "codRefls610" numeric, "codRefls620" numeric, "codRefls630" numeric, "codRefls640" numeric, "codRefls650" numeric, "codRefls660" numeric, "codRefls670" numeric, "codRefls680" numeric, "codRefls690" numeric, "codRefls700" numeric, "codDensityStatus" smallint, "codDensityV" numeric, "codDensityC" numeric, "codDensityM" numeric, "codDensityY" numeric,
    "codL" numeric, "codA" numeric, "codB" numeric, "codIllumObs" smallint) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT p.mpchwidth, p.mpchlocationfrombeginsheet, p.mpchisdud, pa.patype::smallint, pa.paenabled, pa.painkwell1,
        pa.patint1, pa.painkwell2, pa.patint2, pa.painkwell3, pa.patint3, p.mpchnumber, c.codrefls[1] AS "codRefls400", c.codrefls[2] AS "codRefls410", c.codrefls[3] AS "codRefls420", c.codrefls[4] AS "codRefls430", c.codrefls[5] AS "codRefls440", c.codrefls[6] AS "codRefls450", c.codrefls[7] AS "codRefls460", c.codrefls[8] AS "codRefls470", c.codrefls[9] AS "codRefls480", c.codrefls[10] AS "codRefls490", c.codrefls[11] AS "codRefls500", c.codrefls[12] AS "codRefls510", c.codrefls[13] AS "codRefls520", c.codrefls[14] AS "codRefls530", c.codrefls[15] AS "codRefls540", c.codrefls[16] AS "codRefls550", c.codrefls[17] AS "codRefls560", c.codrefls[18] AS "codRefls570", c.codrefls[19] AS "codRefls580", c.codrefls[20] AS "codRefls590", c.codrefls[21] AS "codRefls600", c.codrefls[22] AS "codRefls610", c.codrefls[23] AS "codRefls620", c.codrefls[24] AS "codRefls630", c.codrefls[25] AS "codRefls640", c.codrefls[26] AS "codRefls650", c.codrefls[27] AS "codRefls660", c.codrefls[28] AS "codRefls670", c.codrefls[29] AS "codRefls680", c.codrefls[30] AS "codRefls690", c.codrefls[31] AS "codRefls700",
        c.coddensitystatus::smallint, c.coddensityv, c.coddensityc, c.coddensitym, c.coddensityy, c.codl, c.coda, c.codb,
        c.codillumobs::smallint
        FROM tblmeasuredpatches p JOIN tblcolordata c ON c.codid = p.mpchcodid JOIN tblsheets s ON s.shid = p.shid
        JOIN tblsheetsides d ON d.ssid = s.ssid OR (s.ssid IS NULL AND d.ssoksheetid = s.shid)
        JOIN tblpatches pa ON pa.cbid = CASE WHEN p.cblocation = 0 THEN d.sscbidbottom ELSE d.sscbidtop END
            AND pa.panumber = p.mpchnumber
        WHERE p.mpchzoid = sp_measuredpatchesselect.mpchzoid ORDER BY p.mpchid;
END $$;

CREATE OR REPLACE FUNCTION sp_zoneaveragesselect(shid integer) RETURNS TABLE ("zoNumber" integer, "coName" text, "cogrName" text,
    "zaDensity" numeric, "zaDotGain" numeric, "zaTrapping" numeric, "zaPrintContrast" numeric, "zaHueError" numeric,
    "zaGrayBalance" numeric, "zaGrayness" numeric, "zaBrightness" numeric, "zaL" numeric, "zaA" numeric, "zaB" numeric,
    "zaG7NeutralDensity" numeric, "zaG7DeltaEAB" numeric, "zaG7NeutralTintDensity" numeric) LANGUAGE plpgsql AS
$$ BEGIN
    RETURN QUERY SELECT z.zonumber, a.coname, a.cogrname, a.zadensity, a.zadotgain, a.zatrapping, a.zaprintcontrast,
        a.zahueerror, a.zagraybalance, a.zagrayness, a.zabrightness, a.zal, a.zaa, a.zab, a.zag7neutraldensity, a.zag7deltaeab,
        a.zag7neutraltintdensity
        FROM tblzoneaverages a JOIN tblzones z ON z.zoid = a.zazoid WHERE z.zoshid = sp_zoneaveragesselect.shid ORDER BY z.zonumber;
END $$;
