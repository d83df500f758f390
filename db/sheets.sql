-- The measured sheets of a job (DBSheetsDataSource): per sheet side its sheets, their zones, the
-- measured patches of each zone with their colour data, and the zone averages per colour. A side's OK sheet is
-- ssoksheetid (sp_SetOKSheet, sp_SetOKSheetNumber); an imported OK sheet (sp_SheetInsertImportedOK) belongs to no
-- side by itself (ssid and snnumber NULL) and is reached through that column only.
-- tbljobs, tblprojects and tblsheetsides: the few job columns that the sheets and the sheet report use. A job's project
-- is the tblprojects row with the job's jbid, as the job upload stores it.
CREATE TABLE IF NOT EXISTS tblprojects (pjid serial PRIMARY KEY, pjname text, jbid integer, pjdefaultdeltaecalc integer,
    pjldeltaecmc double precision, pjcdeltaecmc double precision, pjkldeltaecie94 double precision,
    pjkcdeltaecie94 double precision, pjkldeltaecie2000 double precision, pjkcdeltaecie2000 double precision);
CREATE TABLE IF NOT EXISTS tbljobs (jbid serial PRIMARY KEY, jbname text,
    jbispolarized boolean NOT NULL DEFAULT false, jbcurrentsheetnum integer);
CREATE TABLE IF NOT EXISTS tblsheetsides (ssid serial PRIMARY KEY, jbid integer NOT NULL REFERENCES tbljobs ON DELETE CASCADE,
    pssisfront boolean NOT NULL, ssisinmakereadymode boolean NOT NULL DEFAULT true, ssoksheetid integer);
-- The job, project and sheet-side tables may come from jobs.sql or library.sql first: the columns the sheets need.
ALTER TABLE tblprojects ADD COLUMN IF NOT EXISTS pjldeltaecmc double precision, ADD COLUMN IF NOT EXISTS pjcdeltaecmc double precision,
    ADD COLUMN IF NOT EXISTS pjkldeltaecie94 double precision, ADD COLUMN IF NOT EXISTS pjkcdeltaecie94 double precision,
    ADD COLUMN IF NOT EXISTS pjkldeltaecie2000 double precision, ADD COLUMN IF NOT EXISTS pjkcdeltaecie2000 double precision;
ALTER TABLE tbljobs ADD COLUMN IF NOT EXISTS jbispolarized boolean NOT NULL DEFAULT false, ADD COLUMN IF NOT EXISTS jbcurrentsheetnum integer, ALTER COLUMN jbispolarized SET DEFAULT false;
ALTER TABLE tblsheetsides ADD COLUMN IF NOT EXISTS ssisinmakereadymode boolean NOT NULL DEFAULT true,
    ADD COLUMN IF NOT EXISTS ssoksheetid integer;
CREATE TABLE IF NOT EXISTS tblsheets (shid serial PRIMARY KEY, ssid integer REFERENCES tblsheetsides ON DELETE CASCADE,
    snnumber integer, shstate integer NOT NULL, shscanningdatetime timestamp, shisempty boolean NOT NULL DEFAULT false,
    shmemo text);
CREATE TABLE IF NOT EXISTS tblzones (zoid serial PRIMARY KEY, zoshid integer NOT NULL REFERENCES tblsheets ON DELETE CASCADE,
    zonumber integer NOT NULL);
CREATE TABLE IF NOT EXISTS tblcolordata (codid serial PRIMARY KEY, codillumobs integer, codl numeric, coda numeric,
    codb numeric, coddensitystatus integer, coddensityv numeric, coddensityc numeric, coddensitym numeric,
    coddensityy numeric, codrefls numeric[]);
CREATE TABLE IF NOT EXISTS tblmeasuredpatches (mpchid serial PRIMARY KEY, shid integer NOT NULL,
    mpchzoid integer NOT NULL REFERENCES tblzones ON DELETE CASCADE, mpchwidth numeric, mpchlocationfrombeginsheet numeric,
    mpchisdud boolean, mpchcodid integer REFERENCES tblcolordata, mpchnumber integer, cblocation integer);
CREATE TABLE IF NOT EXISTS tblzoneaverages (zazoid integer NOT NULL REFERENCES tblzones ON DELETE CASCADE, jbid integer,
    coname text NOT NULL, cogrname text, zadensity numeric, zadotgain numeric, zatrapping numeric, zaprintcontrast numeric,
    zahueerror numeric, zagraybalance numeric, zagrayness numeric, zabrightness numeric, zal numeric, zaa numeric,
    zab numeric, zag7neutraldensity numeric, zag7deltaeab numeric, zag7neutraltintdensity numeric);

-- Sheets
CREATE OR REPLACE FUNCTION sp_sheetsinsert(ssid integer, snnumber integer, shstate integer, shscanningdatetime timestamp,
    shisempty boolean) RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblsheets (ssid, snnumber, shstate, shscanningdatetime, shisempty)
   VALUES (ssid, snnumber, shstate, shscanningdatetime, shisempty) RETURNING shid $$;

CREATE OR REPLACE FUNCTION sp_sheetinsertimportedok(shstate integer, shscanningdatetime timestamp, shisempty boolean)
    RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblsheets (shstate, shscanningdatetime, shisempty) VALUES (shstate, shscanningdatetime, shisempty) RETURNING shid $$;

CREATE OR REPLACE FUNCTION sp_updatecurrentsheetnum(jbid integer, jbcurrentsheetnum integer) RETURNS void LANGUAGE sql AS
$$ UPDATE tbljobs j SET jbcurrentsheetnum = sp_updatecurrentsheetnum.jbcurrentsheetnum WHERE j.jbid = sp_updatecurrentsheetnum.jbid $$;

CREATE OR REPLACE FUNCTION sp_getcurrentsheetidbyjobidsheetsideidsheetnumber(jbid integer, ssid integer, snnumber integer)
    RETURNS integer LANGUAGE sql AS
$$ SELECT s.shid FROM tblsheets s JOIN tblsheetsides d ON d.ssid = s.ssid
   WHERE d.jbid = $1 AND s.ssid = $2 AND s.snnumber = $3 $$;

-- A sheet that is no longer in the OK state is no longer its side's OK sheet.
CREATE OR REPLACE FUNCTION sp_setsheetmode(ssid integer, snnumber integer, shstate integer) RETURNS void LANGUAGE sql AS $$
    UPDATE tblsheets s SET shstate = $3 WHERE s.ssid = $1 AND s.snnumber = $2;
    UPDATE tblsheetsides d SET ssoksheetid = NULL FROM tblsheets s
    WHERE d.ssid = $1 AND s.shid = d.ssoksheetid AND s.snnumber = $2 AND $3 <> 3;
$$;

CREATE OR REPLACE FUNCTION sp_setsheetmemo(ssid integer, snnumber integer, shmemo text) RETURNS void LANGUAGE sql AS
$$ UPDATE tblsheets s SET shmemo = $3 WHERE s.ssid = $1 AND s.snnumber = $2 $$;

CREATE OR REPLACE FUNCTION sp_setcurrentmode(ssid integer, ssisinmakereadymode boolean) RETURNS void LANGUAGE sql AS
$$ UPDATE tblsheetsides d SET ssisinmakereadymode = $2 WHERE d.ssid = $1 $$;

-- After sheet snNumber of a side is deleted, the later sheets move up one.
CREATE OR REPLACE FUNCTION sp_sheetnumberupdate(ssid integer, snnumber integer) RETURNS void LANGUAGE sql AS
$$ UPDATE tblsheets s SET snnumber = s.snnumber - 1 WHERE s.ssid = $1 AND s.snnumber > $2 $$;

-- A sheet's colour data goes with its patches, and a side no longer has a deleted OK sheet.
CREATE OR REPLACE FUNCTION sp_sheetdeletebyid(jbid integer, shid integer) RETURNS void LANGUAGE sql AS $$
    UPDATE tblsheetsides d SET ssoksheetid = NULL WHERE d.ssoksheetid = $2;
    DELETE FROM tblsheets s WHERE s.shid = $2;
    DELETE FROM tblcolordata c WHERE NOT EXISTS (SELECT 1 FROM tblmeasuredpatches p WHERE p.mpchcodid = c.codid);
$$;

CREATE OR REPLACE FUNCTION sp_sheetdelete(jbid integer, ssid integer, snnumber integer) RETURNS void LANGUAGE sql AS
$$ SELECT sp_sheetdeletebyid($1, s.shid) FROM tblsheets s JOIN tblsheetsides d ON d.ssid = s.ssid
   WHERE d.jbid = $1 AND s.ssid = $2 AND s.snnumber = $3 $$;

-- Zones, patches, colour data, zone averages
CREATE OR REPLACE FUNCTION sp_zonesinsert(zoshid integer, zonumber integer) RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblzones (zoshid, zonumber) VALUES (zoshid, zonumber) RETURNING zoid $$;

CREATE OR REPLACE FUNCTION sp_getzoneidbysheetidzonenumber(zoshid integer, zonumber integer) RETURNS integer LANGUAGE sql AS
$$ SELECT z.zoid FROM tblzones z WHERE z.zoshid = $1 AND z.zonumber = $2 $$;

CREATE OR REPLACE FUNCTION sp_zonesdelete(zoid integer) RETURNS void LANGUAGE sql AS
$$ DELETE FROM tblzones z WHERE z.zoid = $1 $$;

CREATE OR REPLACE FUNCTION sp_measuredpatchesinsert(shid integer, mpchzoid integer, mpchwidth numeric,
    mpchlocationfrombeginsheet numeric, mpchisdud boolean, mpchcodid integer, mpchnumber integer, cblocation integer)
    RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblmeasuredpatches (shid, mpchzoid, mpchwidth, mpchlocationfrombeginsheet, mpchisdud, mpchcodid, mpchnumber, cblocation)
   VALUES (shid, mpchzoid, mpchwidth, mpchlocationfrombeginsheet, mpchisdud, mpchcodid, mpchnumber, cblocation) RETURNING mpchid $$;

CREATE OR REPLACE FUNCTION sp_deletemeasuredpatchesbyzoneidandpatchnumber(mpchzoid integer, pchnumber integer)
    RETURNS void LANGUAGE sql AS
$$ DELETE FROM tblmeasuredpatches p WHERE p.mpchzoid = $1 AND p.mpchnumber = $2 $$;

CREATE OR REPLACE FUNCTION sp_colordatainsert(codillumobs integer, codl numeric, coda numeric, codb numeric,
    coddensitystatus integer, coddensityv numeric, coddensityc numeric, coddensitym numeric, coddensityy numeric,
    codrefls400 numeric DEFAULT NULL, codrefls410 numeric DEFAULT NULL, codrefls420 numeric DEFAULT NULL, codrefls430 numeric DEFAULT NULL, codrefls440 numeric DEFAULT NULL, codrefls450 numeric DEFAULT NULL, codrefls460 numeric DEFAULT NULL, codrefls470 numeric DEFAULT NULL, codrefls480 numeric DEFAULT NULL, codrefls490 numeric DEFAULT NULL, codrefls500 numeric DEFAULT NULL, codrefls510 numeric DEFAULT NULL, codrefls520 numeric DEFAULT NULL, codrefls530 numeric DEFAULT NULL, codrefls540 numeric DEFAULT NULL, codrefls550 numeric DEFAULT NULL, codrefls560 numeric DEFAULT NULL, codrefls570 numeric DEFAULT NULL, codrefls580 numeric DEFAULT NULL, codrefls590 numeric DEFAULT NULL, codrefls600 numeric DEFAULT NULL, codrefls610 numeric DEFAULT NULL, codrefls620 numeric DEFAULT NULL, codrefls630 numeric DEFAULT NULL, codrefls640 numeric DEFAULT NULL, codrefls650 numeric DEFAULT NULL, codrefls660 numeric DEFAULT NULL, codrefls670 numeric DEFAULT NULL, codrefls680 numeric DEFAULT NULL, codrefls690 numeric DEFAULT NULL, codrefls700 numeric DEFAULT NULL) RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblcolordata (codillumobs, codl, coda, codb, coddensitystatus, coddensityv, coddensityc, coddensitym, coddensityy, codrefls)
   VALUES (codillumobs, codl, coda, codb, coddensitystatus, coddensityv, coddensityc, coddensitym, coddensityy,
       CASE WHEN codrefls400 IS NULL THEN NULL ELSE ARRAY[codrefls400, codrefls410, codrefls420, codrefls430, codrefls440, codrefls450, codrefls460, codrefls470, codrefls480, codrefls490, codrefls500, codrefls510, codrefls520, codrefls530, codrefls540, codrefls550, codrefls560, codrefls570, codrefls580, codrefls590, codrefls600, codrefls610, codrefls620, codrefls630, codrefls640, codrefls650, codrefls660, codrefls670, codrefls680, codrefls690, codrefls700] END) RETURNING codid $$;

CREATE OR REPLACE FUNCTION sp_zoneaveragesinsert(jbid integer, coname text, cogrname text, zazoid integer, zadensity numeric,
    zadotgain numeric, zatrapping numeric, zaprintcontrast numeric, zahueerror numeric, zagraybalance numeric,
    zagrayness numeric, zabrightness numeric, zal numeric, zaa numeric, zab numeric, zag7neutraldensity numeric,
    zag7deltaeab numeric, zag7neutraltintdensity numeric) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblzoneaverages VALUES (zazoid, jbid, coname, cogrname, zadensity, zadotgain, zatrapping, zaprintcontrast,
       zahueerror, zagraybalance, zagrayness, zabrightness, zal, zaa, zab, zag7neutraldensity, zag7deltaeab, zag7neutraltintdensity) $$;

CREATE OR REPLACE FUNCTION sp_zoneaveragesdelete(zazoid integer) RETURNS void LANGUAGE sql AS
$$ DELETE FROM tblzoneaverages a WHERE a.zazoid = $1 $$;

-- The OK sheet of a side
CREATE OR REPLACE FUNCTION sp_setoksheet(ssid integer, shid integer) RETURNS void LANGUAGE sql AS
$$ UPDATE tblsheetsides d SET ssoksheetid = $2 WHERE d.ssid = $1 $$;

CREATE OR REPLACE FUNCTION sp_setoksheetnumber(ssid integer, snnumber integer) RETURNS void LANGUAGE sql AS
$$ UPDATE tblsheetsides d SET ssoksheetid = (SELECT s.shid FROM tblsheets s WHERE s.ssid = $1 AND s.snnumber = $2)
   WHERE d.ssid = $1 $$;

CREATE OR REPLACE FUNCTION sp_selectoksheetid(ssid integer) RETURNS integer LANGUAGE sql AS
$$ SELECT d.ssoksheetid FROM tblsheetsides d WHERE d.ssid = $1 $$;

-- 1 when the side's OK sheet is an imported one (a sheet of no side).
CREATE OR REPLACE FUNCTION sp_selectisoksheetimported(ssid integer) RETURNS integer LANGUAGE sql AS
$$ SELECT count(*)::integer FROM tblsheetsides d JOIN tblsheets s ON s.shid = d.ssoksheetid WHERE d.ssid = $1 AND s.ssid IS NULL $$;

-- The number of the side's OK sheet; 0 for an imported OK sheet or none.
CREATE OR REPLACE FUNCTION sp_selectoksheetnumber(jbid integer, isfront boolean) RETURNS TABLE ("snNumber" integer) LANGUAGE sql AS
$$ SELECT coalesce(max(s.snnumber), 0) FROM tblsheetsides d JOIN tblsheets s ON s.shid = d.ssoksheetid
   WHERE d.jbid = $1 AND d.pssisfront = $2 $$;

CREATE OR REPLACE FUNCTION sp_selectnumberofreflsforsheet(sheetid integer) RETURNS integer LANGUAGE sql AS
$$ SELECT count(*)::integer FROM tblmeasuredpatches p JOIN tblcolordata c ON c.codid = p.mpchcodid
   WHERE p.shid = $1 AND c.codrefls IS NOT NULL $$;

CREATE OR REPLACE FUNCTION sp_measuredpatchinsertcolorspectaldata(sheetid integer, patchnumber integer,
    codrefls400 numeric DEFAULT NULL, codrefls410 numeric DEFAULT NULL, codrefls420 numeric DEFAULT NULL, codrefls430 numeric DEFAULT NULL, codrefls440 numeric DEFAULT NULL, codrefls450 numeric DEFAULT NULL, codrefls460 numeric DEFAULT NULL, codrefls470 numeric DEFAULT NULL, codrefls480 numeric DEFAULT NULL, codrefls490 numeric DEFAULT NULL, codrefls500 numeric DEFAULT NULL, codrefls510 numeric DEFAULT NULL, codrefls520 numeric DEFAULT NULL, codrefls530 numeric DEFAULT NULL, codrefls540 numeric DEFAULT NULL, codrefls550 numeric DEFAULT NULL, codrefls560 numeric DEFAULT NULL, codrefls570 numeric DEFAULT NULL, codrefls580 numeric DEFAULT NULL, codrefls590 numeric DEFAULT NULL, codrefls600 numeric DEFAULT NULL, codrefls610 numeric DEFAULT NULL, codrefls620 numeric DEFAULT NULL, codrefls630 numeric DEFAULT NULL, codrefls640 numeric DEFAULT NULL, codrefls650 numeric DEFAULT NULL, codrefls660 numeric DEFAULT NULL, codrefls670 numeric DEFAULT NULL, codrefls680 numeric DEFAULT NULL, codrefls690 numeric DEFAULT NULL, codrefls700 numeric DEFAULT NULL) RETURNS void LANGUAGE sql AS
$$ UPDATE tblcolordata c SET codrefls = ARRAY[codrefls400, codrefls410, codrefls420, codrefls430, codrefls440, codrefls450, codrefls460, codrefls470, codrefls480, codrefls490, codrefls500, codrefls510, codrefls520, codrefls530, codrefls540, codrefls550, codrefls560, codrefls570, codrefls580, codrefls590, codrefls600, codrefls610, codrefls620, codrefls630, codrefls640, codrefls650, codrefls660, codrefls670, codrefls680, codrefls690, codrefls700]
   FROM tblmeasuredpatches p WHERE p.mpchcodid = c.codid AND p.shid = sheetid AND p.mpchnumber = patchnumber $$;

CREATE OR REPLACE FUNCTION sp_colorspectraldataremoveforoksheet(ssid integer) RETURNS void LANGUAGE sql AS
$$ UPDATE tblcolordata c SET codrefls = NULL FROM tblmeasuredpatches p, tblsheetsides d
   WHERE p.mpchcodid = c.codid AND p.shid = d.ssoksheetid AND d.ssid = $1 $$;

-- The sheet report
-- The sheet report (DBSheetReportDataSource) over the sheets of db/sheets.sql: per zone and colour of a
-- stored sheet its zone averages (za...), the side's OK sheet's averages of the same colour and zone (okTarget...),
-- and the job colour's targets and tolerances (tt..., from tbltartols by attribute type; the L, a and b targets
-- fall back on the colour's own L*a*b*). The job's colours (tblcolorgroups with the job's id, tblcolors, tbltartols)
-- are those of db/library.sql, declared here the same way for a database without that file.
CREATE TABLE IF NOT EXISTS tblcolorgroups (cogrid serial PRIMARY KEY, cogrname text NOT NULL, jbid integer);
CREATE TABLE IF NOT EXISTS tblcolors (coid serial PRIMARY KEY, cogrid integer NOT NULL REFERENCES tblcolorgroups ON DELETE CASCADE,
    coname text NOT NULL, cottype integer NOT NULL, costandardtype integer, codensityresponse integer,
    copercent1 integer, copercent2 integer, copercent3 integer, cocolor1id integer, cocolor2id integer, cocolor3id integer,
    codl numeric, coda numeric, codb numeric, codillumobs smallint, coddensitystatus smallint, codrefls numeric[]);
CREATE TABLE IF NOT EXISTS tbltartols (coid integer NOT NULL REFERENCES tblcolors ON DELETE CASCADE, atttype integer NOT NULL,
    tttarget double precision, ttactiontolerance double precision, ttcontroltolerance double precision);

CREATE OR REPLACE FUNCTION sp_jobinformationselect(jbid integer, pssisfront boolean) RETURNS TABLE ("jbIsPolarized" boolean,
    "pjDefaultDeltaECalc" integer, "pjLDeltaECMC" double precision, "pjCDeltaECMC" double precision,
    "pjKLDeltaECIE94" double precision, "pjKCDeltaECIE94" double precision, "pjKLDeltaECIE2000" double precision,
    "pjKCDeltaECIE2000" double precision) LANGUAGE sql AS
$$ SELECT j.jbispolarized, p.pjdefaultdeltaecalc, p.pjldeltaecmc, p.pjcdeltaecmc, p.pjkldeltaecie94, p.pjkcdeltaecie94,
       p.pjkldeltaecie2000, p.pjkcdeltaecie2000
   FROM tbljobs j JOIN tblprojects p ON p.jbid = j.jbid JOIN tblsheetsides d ON d.jbid = j.jbid
   WHERE j.jbid = $1 AND d.pssisfront = $2 $$;

CREATE OR REPLACE FUNCTION sp_zoneselectminmax(jbid integer, pssisfront boolean, snnumber integer)
    RETURNS TABLE ("MinZoneNumber" integer, "MaxZoneNumber" integer) LANGUAGE sql AS
$$ SELECT min(z.zonumber), max(z.zonumber) FROM tblsheetsides d JOIN tblsheets s ON s.ssid = d.ssid
       JOIN tblzones z ON z.zoshid = s.shid
   WHERE d.jbid = $1 AND d.pssisfront = $2 AND s.snnumber = $3 HAVING count(*) > 0 $$;

CREATE OR REPLACE VIEW vw_sheetreport AS
SELECT d.jbid, d.pssisfront, s.snnumber, j.jbname, p.pjname, s.shstate, s.shscanningdatetime, s.shmemo,
       za.coname, za.cogrname, z.zonumber, NULL::boolean AS iwisselectedformakeok,
       za.zadensity, za.zadotgain, za.zatrapping, za.zaprintcontrast, za.zahueerror, za.zagraybalance, za.zagrayness, za.zabrightness, za.zal, za.zaa, za.zab, za.zag7neutraldensity, za.zag7deltaeab, za.zag7neutraltintdensity,
       ok.zadensity AS oktargetdensity, ok.zadotgain AS oktargetdotgain, ok.zatrapping AS oktargettrapping, ok.zaprintcontrast AS oktargetprintcontrast, ok.zahueerror AS oktargethueerror, ok.zagraybalance AS oktargetgraybalance, ok.zagrayness AS oktargetgrayness, ok.zabrightness AS oktargetbrightness, ok.zal AS oktargetl, ok.zaa AS oktargeta, ok.zab AS oktargetb, ok.zag7neutraldensity AS oktargetg7neutraldensity, ok.zag7deltaeab AS oktargetg7deltaeab, ok.zag7neutraltintdensity AS oktargetg7neutraltintdensity,
       tt.*
FROM tblsheetsides d JOIN tbljobs j ON j.jbid = d.jbid LEFT JOIN tblprojects p ON p.jbid = j.jbid
    JOIN tblsheets s ON s.ssid = d.ssid JOIN tblzones z ON z.zoshid = s.shid JOIN tblzoneaverages za ON za.zazoid = z.zoid
    LEFT JOIN LATERAL (SELECT oza.* FROM tblzones oz JOIN tblzoneaverages oza ON oza.zazoid = oz.zoid
        WHERE oz.zoshid = d.ssoksheetid AND oz.zonumber = z.zonumber AND oza.coname = za.coname
          AND oza.cogrname IS NOT DISTINCT FROM za.cogrname LIMIT 1) ok ON true
    LEFT JOIN LATERAL (SELECT max(c.cottype) AS cottype,
            max(t.tttarget) FILTER (WHERE t.atttype = 0) AS tttargetdensity,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 0) AS ttactiontolerancedensity,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 0) AS ttcontroltolerancedensity,
            max(t.tttarget) FILTER (WHERE t.atttype = 8) AS tttargetdotgain,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 8) AS ttactiontolerancedotgain,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 8) AS ttcontroltolerancedotgain,
            max(t.tttarget) FILTER (WHERE t.atttype = 10) AS tttargettrapping,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 10) AS ttactiontolerancetrapping,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 10) AS ttcontroltolerancetrapping,
            max(t.tttarget) FILTER (WHERE t.atttype = 9) AS tttargetprintcontrast,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 9) AS ttactiontoleranceprintcontrast,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 9) AS ttcontroltoleranceprintcontrast,
            max(t.tttarget) FILTER (WHERE t.atttype = 11) AS tttargethueerror,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 11) AS ttactiontolerancehueerror,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 11) AS ttcontroltolerancehueerror,
            max(t.tttarget) FILTER (WHERE t.atttype = 14) AS tttargetgraybalance,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 14) AS ttactiontolerancegraybalance,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 14) AS ttcontroltolerancegraybalance,
            max(t.tttarget) FILTER (WHERE t.atttype = 12) AS tttargetgrayness,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 12) AS ttactiontolerancegrayness,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 12) AS ttcontroltolerancegrayness,
            max(t.tttarget) FILTER (WHERE t.atttype = 13) AS tttargetbrightness,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 13) AS ttactiontolerancebrightness,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 13) AS ttcontroltolerancebrightness,
            coalesce(max(t.tttarget) FILTER (WHERE t.atttype = 1), max(c.codl)) AS tttargetl,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 1) AS ttactiontolerancel,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 1) AS ttcontroltolerancel,
            coalesce(max(t.tttarget) FILTER (WHERE t.atttype = 2), max(c.coda)) AS tttargeta,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 2) AS ttactiontolerancea,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 2) AS ttcontroltolerancea,
            coalesce(max(t.tttarget) FILTER (WHERE t.atttype = 3), max(c.codb)) AS tttargetb,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 3) AS ttactiontoleranceb,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 3) AS ttcontroltoleranceb,
            max(t.tttarget) FILTER (WHERE t.atttype = 17) AS tttargetg7neutraldensity,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 17) AS ttactiontoleranceg7neutraldensity,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 17) AS ttcontroltoleranceg7neutraldensity,
            max(t.tttarget) FILTER (WHERE t.atttype = 19) AS tttargetg7deltaeab,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 19) AS ttactiontoleranceg7deltaeab,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 19) AS ttcontroltoleranceg7deltaeab,
            max(t.tttarget) FILTER (WHERE t.atttype = 18) AS tttargetg7neutraltintdensity,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 18) AS ttactiontoleranceg7neutraltintdensity,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 18) AS ttcontroltoleranceg7neutraltintdensity,
            max(t.tttarget) FILTER (WHERE t.atttype = 4) AS tttargetdeltaelab,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 4) AS ttactiontolerancedeltaelab,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 4) AS ttcontroltolerancedeltaelab,
            max(t.tttarget) FILTER (WHERE t.atttype = 6) AS tttargetdeltaecmc,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 6) AS ttactiontolerancedeltaecmc,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 6) AS ttcontroltolerancedeltaecmc,
            max(t.tttarget) FILTER (WHERE t.atttype = 5) AS tttargetdeltaecie94,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 5) AS ttactiontolerancedeltaecie94,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 5) AS ttcontroltolerancedeltaecie94,
            max(t.tttarget) FILTER (WHERE t.atttype = 7) AS tttargetdeltaecie2000,
            max(t.ttactiontolerance) FILTER (WHERE t.atttype = 7) AS ttactiontolerancedeltaecie2000,
            max(t.ttcontroltolerance) FILTER (WHERE t.atttype = 7) AS ttcontroltolerancedeltaecie2000
        FROM tblcolorgroups g JOIN tblcolors c ON c.cogrid = g.cogrid LEFT JOIN tbltartols t ON t.coid = c.coid
        WHERE g.jbid = d.jbid AND g.cogrname = za.cogrname AND c.coname = za.coname) tt ON true;

-- strSelectAttributes and strWhereAttributes are the column list and condition that ReportHelper builds from
-- the view's column names; the rows come grouped by colour and ordered by zone, as the report reads them.
CREATE OR REPLACE FUNCTION sp_sheetreport(jbid integer, pssisfront boolean, snnumber integer, strselectattributes text,
    strwhereattributes text) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    report refcursor;
BEGIN
    OPEN report FOR EXECUTE 'SELECT jbname AS "jbName", pjname AS "pjName", shstate AS "shState", '
        || 'shscanningdatetime AS "shScanningDateTime", shmemo AS "shMemo", coname AS "coName", cogrname AS "cogrName", '
        || 'zonumber AS "zoNumber", cottype AS "cotType", iwisselectedformakeok AS "iwIsSelectedForMakeOK", '
        || strselectattributes || ' FROM vw_sheetreport WHERE jbid = $1 AND pssisfront = $2 AND snnumber = $3 AND '
        || strwhereattributes || ' ORDER BY cogrname, coname, zonumber'
        USING jbid, pssisfront, snnumber;
    RETURN NEXT report;
END $$;
