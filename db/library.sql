-- The template libraries (colour groups and colours, targets and tolerances, colour bars) and a job's colour bars,
-- for DBColorDataSource, DBTarTolDataSource, DBTemplateTargetDataSource, DBFanDeckDataSource and DBColorBarDataSource.
-- A colour row keeps its patch type, standard type, density response, tint percents (-1 when unused), the ids of
-- the colours it is made of (0 when none: a tint's solid, an overprint's inks) and its colour data: L*a*b* or the
-- 31 reflectances 400..700 nm. Template rows have no job (jbid NULL).
CREATE TABLE IF NOT EXISTS tblcolorgroups (cogrid serial PRIMARY KEY, cogrname text NOT NULL, jbid integer);
CREATE TABLE IF NOT EXISTS tblcolors (coid serial PRIMARY KEY, cogrid integer NOT NULL REFERENCES tblcolorgroups ON DELETE CASCADE,
    coname text NOT NULL, cottype integer NOT NULL, costandardtype integer, codensityresponse integer,
    copercent1 integer, copercent2 integer, copercent3 integer, cocolor1id integer, cocolor2id integer, cocolor3id integer,
    codl numeric, coda numeric, codb numeric, codillumobs smallint, coddensitystatus smallint, codrefls numeric[]);
CREATE TABLE IF NOT EXISTS tbltartols (coid integer NOT NULL REFERENCES tblcolors ON DELETE CASCADE, atttype integer NOT NULL,
    tttarget double precision, ttactiontolerance double precision, ttcontroltolerance double precision);
CREATE TABLE IF NOT EXISTS tblcolorbars (cbid serial PRIMARY KEY, cbname text NOT NULL, cbtype integer, cbcomments text,
    cbheight integer, cbpatchwidth integer, jbid integer);
CREATE TABLE IF NOT EXISTS tblpatches (cbid integer NOT NULL REFERENCES tblcolorbars ON DELETE CASCADE, panumber integer,
    patype integer, painkwell1 integer, painkwell2 integer, painkwell3 integer, patint1 integer, patint2 integer,
    patint3 integer, pawidth double precision, paheight double precision, paenabled boolean);

-- Colour groups
CREATE OR REPLACE FUNCTION sp_templatecolorgroupsinsert(cogrname text, jbid integer DEFAULT NULL) RETURNS integer LANGUAGE plpgsql AS $$
DECLARE
    id integer;
BEGIN
    SELECT g.cogrid INTO id FROM tblcolorgroups g WHERE g.cogrname = sp_templatecolorgroupsinsert.cogrname
        AND g.jbid IS NOT DISTINCT FROM sp_templatecolorgroupsinsert.jbid;
    IF id IS NULL THEN
        INSERT INTO tblcolorgroups (cogrname, jbid) VALUES (sp_templatecolorgroupsinsert.cogrname, sp_templatecolorgroupsinsert.jbid) RETURNING cogrid INTO id;
    END IF;
    RETURN id;
END $$;

CREATE OR REPLACE FUNCTION sp_templatecolorgroupsrename(cogrname text, cogrnewname text) RETURNS integer LANGUAGE sql AS
$$ WITH r AS (UPDATE tblcolorgroups g SET cogrname = sp_templatecolorgroupsrename.cogrnewname
       WHERE g.cogrname = sp_templatecolorgroupsrename.cogrname AND g.jbid IS NULL RETURNING 1)
   SELECT count(*)::integer FROM r $$;

CREATE OR REPLACE FUNCTION sp_templatecolorgroupsselectall() RETURNS TABLE ("cogrName" text) LANGUAGE sql AS
$$ SELECT g.cogrname FROM tblcolorgroups g WHERE g.jbid IS NULL ORDER BY g.cogrname $$;

CREATE OR REPLACE FUNCTION sp_templatecolorgroupsdelete(cogrname text) RETURNS void LANGUAGE sql AS
$$ DELETE FROM tblcolorgroups g WHERE g.cogrname = sp_templatecolorgroupsdelete.cogrname AND g.jbid IS NULL $$;

-- A group is linked when colours of other groups are made of its colours.
CREATE OR REPLACE FUNCTION sp_templatecolorgroupslinked(cogrname text) RETURNS TABLE ("coName" text) LANGUAGE sql AS
$$ SELECT u.coname FROM tblcolors u JOIN tblcolorgroups ug ON ug.cogrid = u.cogrid, tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE g.cogrname = sp_templatecolorgroupslinked.cogrname AND g.jbid IS NULL AND ug.cogrid <> g.cogrid
     AND c.coid IN (u.cocolor1id, u.cocolor2id, u.cocolor3id) $$;

-- Colours
CREATE OR REPLACE FUNCTION sp_templatecolorsinsert(coname text, cogrname text, cottype integer, costandardtype integer,
    codensityresponse integer, copercent1 integer, copercent2 integer, copercent3 integer, cocolor1id integer,
    cocolor2id integer, cocolor3id integer, codl numeric, coda numeric, codb numeric, codillumobs integer,
    coddensitystatus integer, codrefls400 numeric, codrefls410 numeric, codrefls420 numeric, codrefls430 numeric, codrefls440 numeric, codrefls450 numeric, codrefls460 numeric, codrefls470 numeric, codrefls480 numeric, codrefls490 numeric, codrefls500 numeric, codrefls510 numeric, codrefls520 numeric, codrefls530 numeric, codrefls540 numeric, codrefls550 numeric, codrefls560 numeric, codrefls570 numeric, codrefls580 numeric, codrefls590 numeric, codrefls600 numeric, codrefls610 numeric, codrefls620 numeric, codrefls630 numeric, codrefls640 numeric, codrefls650 numeric, codrefls660 numeric, codrefls670 numeric, codrefls680 numeric, codrefls690 numeric, codrefls700 numeric, jbid integer DEFAULT NULL) RETURNS integer LANGUAGE plpgsql AS $$
DECLARE
    grid integer := sp_templatecolorgroupsinsert(cogrname, jbid);
    id integer;
    refls numeric[] := CASE WHEN codrefls400 IS NULL THEN NULL ELSE ARRAY[codrefls400, codrefls410, codrefls420, codrefls430, codrefls440, codrefls450, codrefls460, codrefls470, codrefls480, codrefls490, codrefls500, codrefls510, codrefls520, codrefls530, codrefls540, codrefls550, codrefls560, codrefls570, codrefls580, codrefls590, codrefls600, codrefls610, codrefls620, codrefls630, codrefls640, codrefls650, codrefls660, codrefls670, codrefls680, codrefls690, codrefls700] END;
BEGIN
    SELECT c.coid INTO id FROM tblcolors c WHERE c.cogrid = grid AND c.coname = sp_templatecolorsinsert.coname;
    IF id IS NULL THEN
        INSERT INTO tblcolors (cogrid, coname, cottype) VALUES (grid, sp_templatecolorsinsert.coname, sp_templatecolorsinsert.cottype)
            RETURNING coid INTO id;
    END IF;
    UPDATE tblcolors c SET cottype = sp_templatecolorsinsert.cottype, costandardtype = sp_templatecolorsinsert.costandardtype,
        codensityresponse = sp_templatecolorsinsert.codensityresponse, copercent1 = sp_templatecolorsinsert.copercent1,
        copercent2 = sp_templatecolorsinsert.copercent2, copercent3 = sp_templatecolorsinsert.copercent3,
        cocolor1id = sp_templatecolorsinsert.cocolor1id, cocolor2id = sp_templatecolorsinsert.cocolor2id,
        cocolor3id = sp_templatecolorsinsert.cocolor3id, codl = sp_templatecolorsinsert.codl, coda = sp_templatecolorsinsert.coda,
        codb = sp_templatecolorsinsert.codb, codillumobs = sp_templatecolorsinsert.codillumobs,
        coddensitystatus = sp_templatecolorsinsert.coddensitystatus, codrefls = refls
    WHERE c.coid = id;
    RETURN id;
END $$;

CREATE OR REPLACE FUNCTION sp_templatecolorsselectnames(cogrname text, cottype integer) RETURNS TABLE ("coName" text) LANGUAGE sql AS
$$ SELECT c.coname FROM tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE g.cogrname = sp_templatecolorsselectnames.cogrname AND g.jbid IS NULL AND c.cottype = sp_templatecolorsselectnames.cottype
   ORDER BY c.coname $$;

-- One colour: by id, or by name and group when the id is -1.
CREATE OR REPLACE FUNCTION sp_templatecolorsselect(coid integer, coname text, cogrname text, jbid integer DEFAULT NULL) RETURNS TABLE ("coName" text,
    "cogrName" text, "cotType" integer, "coStandardType" integer, "coDensityResponse" integer, "coPercent1" integer,
    "coPercent2" integer, "coPercent3" integer, "coColor1ID" integer, "coColor2ID" integer, "coColor3ID" integer,
    "codL" numeric, "codA" numeric, "codB" numeric, "codIllumObs" smallint, "codDensityStatus" smallint, "codRefls400" numeric, "codRefls410" numeric, "codRefls420" numeric, "codRefls430" numeric, "codRefls440" numeric, "codRefls450" numeric, "codRefls460" numeric, "codRefls470" numeric, "codRefls480" numeric, "codRefls490" numeric, "codRefls500" numeric, "codRefls510" numeric, "codRefls520" numeric, "codRefls530" numeric, "codRefls540" numeric, "codRefls550" numeric, "codRefls560" numeric, "codRefls570" numeric, "codRefls580" numeric, "codRefls590" numeric, "codRefls600" numeric, "codRefls610" numeric, "codRefls620" numeric, "codRefls630" numeric, "codRefls640" numeric, "codRefls650" numeric, "codRefls660" numeric, "codRefls670" numeric, "codRefls680" numeric, "codRefls690" numeric, "codRefls700" numeric) LANGUAGE sql AS
$$ SELECT c.coname, g.cogrname, c.cottype, c.costandardtype, c.codensityresponse, c.copercent1, c.copercent2, c.copercent3,
       c.cocolor1id, c.cocolor2id, c.cocolor3id, c.codl, c.coda, c.codb, c.codillumobs, c.coddensitystatus, c.codrefls[1] AS "codRefls400", c.codrefls[2] AS "codRefls410", c.codrefls[3] AS "codRefls420", c.codrefls[4] AS "codRefls430", c.codrefls[5] AS "codRefls440", c.codrefls[6] AS "codRefls450", c.codrefls[7] AS "codRefls460", c.codrefls[8] AS "codRefls470", c.codrefls[9] AS "codRefls480", c.codrefls[10] AS "codRefls490", c.codrefls[11] AS "codRefls500", c.codrefls[12] AS "codRefls510", c.codrefls[13] AS "codRefls520", c.codrefls[14] AS "codRefls530", c.codrefls[15] AS "codRefls540", c.codrefls[16] AS "codRefls550", c.codrefls[17] AS "codRefls560", c.codrefls[18] AS "codRefls570", c.codrefls[19] AS "codRefls580", c.codrefls[20] AS "codRefls590", c.codrefls[21] AS "codRefls600", c.codrefls[22] AS "codRefls610", c.codrefls[23] AS "codRefls620", c.codrefls[24] AS "codRefls630", c.codrefls[25] AS "codRefls640", c.codrefls[26] AS "codRefls650", c.codrefls[27] AS "codRefls660", c.codrefls[28] AS "codRefls670", c.codrefls[29] AS "codRefls680", c.codrefls[30] AS "codRefls690", c.codrefls[31] AS "codRefls700"
   FROM tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE (sp_templatecolorsselect.coid <> -1 AND c.coid = sp_templatecolorsselect.coid)
      OR (sp_templatecolorsselect.coid = -1 AND c.coname = sp_templatecolorsselect.coname AND g.cogrname = sp_templatecolorsselect.cogrname
          AND g.jbid IS NOT DISTINCT FROM sp_templatecolorsselect.jbid) $$;

-- A group's colours with their colour data (the fan deck).
CREATE OR REPLACE FUNCTION sp_templatecolordatasselect(cogrname text) RETURNS TABLE ("coName" text, "cotType" integer,
    "codL" numeric, "codA" numeric, "codB" numeric, "codIllumObs" smallint, "codDensityStatus" smallint, "codRefls400" numeric, "codRefls410" numeric, "codRefls420" numeric, "codRefls430" numeric, "codRefls440" numeric, "codRefls450" numeric, "codRefls460" numeric, "codRefls470" numeric, "codRefls480" numeric, "codRefls490" numeric, "codRefls500" numeric, "codRefls510" numeric, "codRefls520" numeric, "codRefls530" numeric, "codRefls540" numeric, "codRefls550" numeric, "codRefls560" numeric, "codRefls570" numeric, "codRefls580" numeric, "codRefls590" numeric, "codRefls600" numeric, "codRefls610" numeric, "codRefls620" numeric, "codRefls630" numeric, "codRefls640" numeric, "codRefls650" numeric, "codRefls660" numeric, "codRefls670" numeric, "codRefls680" numeric, "codRefls690" numeric, "codRefls700" numeric) LANGUAGE sql AS
$$ SELECT c.coname, c.cottype, c.codl, c.coda, c.codb, c.codillumobs, c.coddensitystatus, c.codrefls[1] AS "codRefls400", c.codrefls[2] AS "codRefls410", c.codrefls[3] AS "codRefls420", c.codrefls[4] AS "codRefls430", c.codrefls[5] AS "codRefls440", c.codrefls[6] AS "codRefls450", c.codrefls[7] AS "codRefls460", c.codrefls[8] AS "codRefls470", c.codrefls[9] AS "codRefls480", c.codrefls[10] AS "codRefls490", c.codrefls[11] AS "codRefls500", c.codrefls[12] AS "codRefls510", c.codrefls[13] AS "codRefls520", c.codrefls[14] AS "codRefls530", c.codrefls[15] AS "codRefls540", c.codrefls[16] AS "codRefls550", c.codrefls[17] AS "codRefls560", c.codrefls[18] AS "codRefls570", c.codrefls[19] AS "codRefls580", c.codrefls[20] AS "codRefls590", c.codrefls[21] AS "codRefls600", c.codrefls[22] AS "codRefls610", c.codrefls[23] AS "codRefls620", c.codrefls[24] AS "codRefls630", c.codrefls[25] AS "codRefls640", c.codrefls[26] AS "codRefls650", c.codrefls[27] AS "codRefls660", c.codrefls[28] AS "codRefls670", c.codrefls[29] AS "codRefls680", c.codrefls[30] AS "codRefls690", c.codrefls[31] AS "codRefls700"
   FROM tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE g.cogrname = sp_templatecolordatasselect.cogrname AND g.jbid IS NULL ORDER BY c.coid $$;

CREATE OR REPLACE FUNCTION sp_templatecolorsrename(cogrname text, coname text, conewname text) RETURNS integer LANGUAGE sql AS
$$ WITH r AS (UPDATE tblcolors c SET coname = sp_templatecolorsrename.conewname FROM tblcolorgroups g
       WHERE g.cogrid = c.cogrid AND g.cogrname = sp_templatecolorsrename.cogrname AND g.jbid IS NULL
         AND c.coname = sp_templatecolorsrename.coname RETURNING 1)
   SELECT count(*)::integer FROM r $$;

CREATE OR REPLACE FUNCTION sp_templatecolorsdelete(cogrname text, coname text) RETURNS void LANGUAGE sql AS
$$ DELETE FROM tblcolors c USING tblcolorgroups g WHERE g.cogrid = c.cogrid AND g.cogrname = sp_templatecolorsdelete.cogrname
     AND g.jbid IS NULL AND c.coname = sp_templatecolorsdelete.coname $$;

-- A colour is linked when other colours are made of it: the number of those.
CREATE OR REPLACE FUNCTION sp_templatecolorslinked(cogrname text, coname text) RETURNS integer LANGUAGE sql AS
$$ SELECT count(*)::integer FROM tblcolors u, tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE g.cogrname = sp_templatecolorslinked.cogrname AND g.jbid IS NULL AND c.coname = sp_templatecolorslinked.coname
     AND c.coid IN (u.cocolor1id, u.cocolor2id, u.cocolor3id) $$;

-- Targets: a solid with its tints, or any other colour that is not a tint.
CREATE OR REPLACE FUNCTION sp_templatecolorsselecttintsforsolid(coname text, cogrname text, tintcottype integer)
    RETURNS TABLE ("coName" text, "cogrName" text, "coPercent1" integer) LANGUAGE sql AS
$$ SELECT t.coname, tg.cogrname, t.copercent1 FROM tblcolors t JOIN tblcolorgroups tg ON tg.cogrid = t.cogrid,
       tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE g.cogrname = sp_templatecolorsselecttintsforsolid.cogrname AND g.jbid IS NULL AND c.coname = sp_templatecolorsselecttintsforsolid.coname
     AND t.cottype = sp_templatecolorsselecttintsforsolid.tintcottype AND t.cocolor1id = c.coid ORDER BY t.copercent1 $$;

-- A stored target out of its library: the colour's targets and tolerances and, for an ink, its tints; the colour stays.
CREATE OR REPLACE FUNCTION sp_templatetargetsremove(coname text, cogrname text, tintcottype integer) RETURNS void LANGUAGE sql AS
$$ DELETE FROM tbltartols t USING tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE t.coid = c.coid AND g.cogrname = sp_templatetargetsremove.cogrname AND g.jbid IS NULL AND c.coname = sp_templatetargetsremove.coname;
   DELETE FROM tblcolors t WHERE t.cottype = sp_templatetargetsremove.tintcottype AND t.cocolor1id IN (SELECT c.coid FROM tblcolors c
       JOIN tblcolorgroups g ON g.cogrid = c.cogrid WHERE g.cogrname = sp_templatetargetsremove.cogrname AND g.jbid IS NULL
       AND c.coname = sp_templatetargetsremove.coname) $$;

CREATE OR REPLACE FUNCTION sp_listtemplateinktargets(cogrname text, solidcotype integer) RETURNS TABLE ("coName" text) LANGUAGE sql AS
$$ SELECT sp_templatecolorsselectnames(sp_listtemplateinktargets.cogrname, sp_listtemplateinktargets.solidcotype) $$;

CREATE OR REPLACE FUNCTION sp_listtemplatetargets(cogrname text, tintcotype integer) RETURNS TABLE ("coName" text) LANGUAGE sql AS
$$ SELECT c.coname FROM tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE g.cogrname = sp_listtemplatetargets.cogrname AND g.jbid IS NULL AND c.cottype <> sp_listtemplatetargets.tintcotype
   ORDER BY c.coname $$;

-- Targets and tolerances of template colours, by colour id, or by name and group when the id is -1.
CREATE OR REPLACE FUNCTION sp_templatetartolsinsert(coid integer, coname text, cogrname text, atttype integer,
    tttarget double precision, ttactiontolerance double precision, ttcontroltolerance double precision, jbid integer DEFAULT NULL) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tbltartols (coid, atttype, tttarget, ttactiontolerance, ttcontroltolerance)
   SELECT c.coid, sp_templatetartolsinsert.atttype, sp_templatetartolsinsert.tttarget, sp_templatetartolsinsert.ttactiontolerance,
       sp_templatetartolsinsert.ttcontroltolerance FROM tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE (sp_templatetartolsinsert.coid <> -1 AND c.coid = sp_templatetartolsinsert.coid)
      OR (sp_templatetartolsinsert.coid = -1 AND g.cogrname = sp_templatetartolsinsert.cogrname AND g.jbid IS NOT DISTINCT FROM sp_templatetartolsinsert.jbid
          AND c.coname = sp_templatetartolsinsert.coname) $$;

CREATE OR REPLACE FUNCTION sp_templatetartolsselect(coname text, cogrname text, atttype integer, jbid integer DEFAULT NULL) RETURNS TABLE ("ttTarget" double precision,
    "ttActionTolerance" double precision, "ttControlTolerance" double precision) LANGUAGE sql AS
$$ SELECT t.tttarget, t.ttactiontolerance, t.ttcontroltolerance FROM tbltartols t JOIN tblcolors c ON c.coid = t.coid
       JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE g.cogrname = sp_templatetartolsselect.cogrname AND g.jbid IS NOT DISTINCT FROM sp_templatetartolsselect.jbid AND c.coname = sp_templatetartolsselect.coname
     AND t.atttype = sp_templatetartolsselect.atttype $$;

CREATE OR REPLACE FUNCTION sp_templatetartolsremove(coname text, cogrname text, jbid integer DEFAULT NULL) RETURNS void LANGUAGE sql AS
$$ DELETE FROM tbltartols t USING tblcolors c JOIN tblcolorgroups g ON g.cogrid = c.cogrid
   WHERE c.coid = t.coid AND g.cogrname = sp_templatetartolsremove.cogrname AND g.jbid IS NOT DISTINCT FROM sp_templatetartolsremove.jbid AND c.coname = sp_templatetartolsremove.coname $$;

-- Colour bars: a template bar replaces the one of its name; a job's bars are kept under its id.
CREATE OR REPLACE FUNCTION sp_templatecolorbarsinsert(cbname text, cbtype integer, cbcomments text, cbheight integer,
    cbpatchwidth integer) RETURNS integer LANGUAGE plpgsql AS $$
DECLARE
    id integer;
BEGIN
    DELETE FROM tblcolorbars b WHERE b.cbname = sp_templatecolorbarsinsert.cbname AND b.jbid IS NULL;
    INSERT INTO tblcolorbars (cbname, cbtype, cbcomments, cbheight, cbpatchwidth)
        VALUES (cbname, cbtype, cbcomments, cbheight, cbpatchwidth) RETURNING cbid INTO id;
    RETURN id;
END $$;

CREATE OR REPLACE FUNCTION sp_colorbarinsert(jbid integer, cbname text, cbtype integer, cbcomments text, cbheight integer,
    cbpatchwidth integer) RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblcolorbars (cbname, cbtype, cbcomments, cbheight, cbpatchwidth, jbid) VALUES (cbname, cbtype, cbcomments,
       cbheight, cbpatchwidth, jbid) RETURNING cbid $$;

CREATE OR REPLACE FUNCTION sp_templatepatchesinsert(cbid integer, panumber integer, patype integer, painkwell1 integer,
    painkwell2 integer, painkwell3 integer, patint1 integer, patint2 integer, patint3 integer, pawidth double precision,
    paheight double precision, paenabled boolean) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblpatches VALUES (cbid, panumber, patype, painkwell1, painkwell2, painkwell3, patint1, patint2, patint3,
       pawidth, paheight, paenabled) $$;

CREATE OR REPLACE FUNCTION sp_patchesinsert(cbid integer, panumber integer, patype integer, painkwell1 integer,
    painkwell2 integer, painkwell3 integer, patint1 integer, patint2 integer, patint3 integer, pawidth double precision,
    paheight double precision, paenabled boolean) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblpatches VALUES (cbid, panumber, patype, painkwell1, painkwell2, painkwell3, patint1, patint2, patint3,
       pawidth, paheight, paenabled) $$;

-- Two result sets: the bar, then its patches in order.
CREATE OR REPLACE FUNCTION sp_templatecolorbarsselect(cbname text) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    bar refcursor;
    patches refcursor;
BEGIN
    OPEN bar FOR SELECT b.cbname AS "cbName", b.cbtype AS "cbType", b.cbcomments AS "cbComments", b.cbheight AS "cbHeight",
        b.cbpatchwidth AS "cbPatchWidth" FROM tblcolorbars b WHERE b.cbname = sp_templatecolorbarsselect.cbname AND b.jbid IS NULL;
    RETURN NEXT bar;
    OPEN patches FOR SELECT p.panumber AS "paNumber", p.patype AS "paType", p.painkwell1 AS "paInkWell1", p.painkwell2 AS "paInkWell2",
        p.painkwell3 AS "paInkWell3", p.patint1 AS "paTint1", p.patint2 AS "paTint2", p.patint3 AS "paTint3", p.pawidth AS "paWidth",
        p.paheight AS "paHeight", p.paenabled AS "paEnabled" FROM tblpatches p JOIN tblcolorbars b ON b.cbid = p.cbid
        WHERE b.cbname = sp_templatecolorbarsselect.cbname AND b.jbid IS NULL ORDER BY p.panumber;
    RETURN NEXT patches;
END $$;

CREATE OR REPLACE FUNCTION sp_listtemplatecolorbars() RETURNS TABLE ("cbName" text) LANGUAGE sql AS
$$ SELECT b.cbname FROM tblcolorbars b WHERE b.jbid IS NULL ORDER BY b.cbname $$;

CREATE OR REPLACE FUNCTION sp_templatecolorbarsdelete(cbname text) RETURNS void LANGUAGE sql AS
$$ DELETE FROM tblcolorbars b WHERE b.cbname = sp_templatecolorbarsdelete.cbname AND b.jbid IS NULL $$;

CREATE OR REPLACE FUNCTION sp_templatecolorbarsrename(cbname text, cbnewname text) RETURNS integer LANGUAGE sql AS
$$ WITH r AS (UPDATE tblcolorbars b SET cbname = sp_templatecolorbarsrename.cbnewname
       WHERE b.cbname = sp_templatecolorbarsrename.cbname AND b.jbid IS NULL RETURNING 1)
   SELECT count(*)::integer FROM r $$;

-- A job's colours and their targets and tolerances: the template procedures on the job's colour groups.
CREATE OR REPLACE FUNCTION sp_colorsinsert(coname text, cogrname text, cottype integer, costandardtype integer,
    codensityresponse integer, copercent1 integer, copercent2 integer, copercent3 integer, cocolor1id integer,
    cocolor2id integer, cocolor3id integer, codl numeric, coda numeric, codb numeric, codillumobs integer,
    coddensitystatus integer, codrefls400 numeric, codrefls410 numeric, codrefls420 numeric, codrefls430 numeric, codrefls440 numeric, codrefls450 numeric, codrefls460 numeric, codrefls470 numeric, codrefls480 numeric, codrefls490 numeric, codrefls500 numeric, codrefls510 numeric, codrefls520 numeric, codrefls530 numeric, codrefls540 numeric, codrefls550 numeric, codrefls560 numeric, codrefls570 numeric, codrefls580 numeric, codrefls590 numeric, codrefls600 numeric, codrefls610 numeric, codrefls620 numeric, codrefls630 numeric, codrefls640 numeric, codrefls650 numeric, codrefls660 numeric, codrefls670 numeric, codrefls680 numeric, codrefls690 numeric, codrefls700 numeric, jbid integer) RETURNS integer LANGUAGE sql AS
$$ SELECT sp_templatecolorsinsert(coname => sp_colorsinsert.coname, cogrname => sp_colorsinsert.cogrname, cottype => sp_colorsinsert.cottype, costandardtype => sp_colorsinsert.costandardtype, codensityresponse => sp_colorsinsert.codensityresponse, copercent1 => sp_colorsinsert.copercent1, copercent2 => sp_colorsinsert.copercent2, copercent3 => sp_colorsinsert.copercent3, cocolor1id => sp_colorsinsert.cocolor1id, cocolor2id => sp_colorsinsert.cocolor2id, cocolor3id => sp_colorsinsert.cocolor3id, codl => sp_colorsinsert.codl, coda => sp_colorsinsert.coda, codb => sp_colorsinsert.codb, codillumobs => sp_colorsinsert.codillumobs, coddensitystatus => sp_colorsinsert.coddensitystatus, codrefls400 => sp_colorsinsert.codrefls400, codrefls410 => sp_colorsinsert.codrefls410, codrefls420 => sp_colorsinsert.codrefls420, codrefls430 => sp_colorsinsert.codrefls430, codrefls440 => sp_colorsinsert.codrefls440, codrefls450 => sp_colorsinsert.codrefls450, codrefls460 => sp_colorsinsert.codrefls460, codrefls470 => sp_colorsinsert.codrefls470, codrefls480 => sp_colorsinsert.codrefls480, codrefls490 => sp_colorsinsert.codrefls490, codrefls500 => sp_colorsinsert.codrefls500, codrefls510 => sp_colorsinsert.codrefls510, codrefls520 => sp_colorsinsert.codrefls520, codrefls530 => sp_colorsinsert.codrefls530, codrefls540 => sp_colorsinsert.codrefls540, codrefls550 => sp_colorsinsert.codrefls550, codrefls560 => sp_colorsinsert.codrefls560, codrefls570 => sp_colorsinsert.codrefls570, codrefls580 => sp_colorsinsert.codrefls580, codrefls590 => sp_colorsinsert.codrefls590, codrefls600 => sp_colorsinsert.codrefls600, codrefls610 => sp_colorsinsert.codrefls610, codrefls620 => sp_colorsinsert.codrefls620, codrefls630 => sp_colorsinsert.codrefls630, codrefls640 => sp_colorsinsert.codrefls640, codrefls650 => sp_colorsinsert.codrefls650, codrefls660 => sp_colorsinsert.codrefls660, codrefls670 => sp_colorsinsert.codrefls670, codrefls680 => sp_colorsinsert.codrefls680, codrefls690 => sp_colorsinsert.codrefls690, codrefls700 => sp_colorsinsert.codrefls700, jbid => sp_colorsinsert.jbid) $$;

CREATE OR REPLACE FUNCTION sp_colorsselect(coid integer, coname text, cogrname text, jbid integer) RETURNS TABLE ("coName" text,
    "cogrName" text, "cotType" integer, "coStandardType" integer, "coDensityResponse" integer, "coPercent1" integer,
    "coPercent2" integer, "coPercent3" integer, "coColor1ID" integer, "coColor2ID" integer, "coColor3ID" integer,
    "codL" numeric, "codA" numeric, "codB" numeric, "codIllumObs" smallint, "codDensityStatus" smallint, "codRefls400" numeric, "codRefls410" numeric, "codRefls420" numeric, "codRefls430" numeric, "codRefls440" numeric, "codRefls450" numeric, "codRefls460" numeric, "codRefls470" numeric, "codRefls480" numeric, "codRefls490" numeric, "codRefls500" numeric, "codRefls510" numeric, "codRefls520" numeric, "codRefls530" numeric, "codRefls540" numeric, "codRefls550" numeric, "codRefls560" numeric, "codRefls570" numeric, "codRefls580" numeric, "codRefls590" numeric, "codRefls600" numeric, "codRefls610" numeric, "codRefls620" numeric, "codRefls630" numeric, "codRefls640" numeric, "codRefls650" numeric, "codRefls660" numeric, "codRefls670" numeric, "codRefls680" numeric, "codRefls690" numeric, "codRefls700" numeric) LANGUAGE sql AS
$$ SELECT * FROM sp_templatecolorsselect(sp_colorsselect.coid, sp_colorsselect.coname, sp_colorsselect.cogrname, sp_colorsselect.jbid) $$;

CREATE OR REPLACE FUNCTION sp_tartolsinsert(coid integer, coname text, cogrname text, atttype integer, tttarget double precision,
    ttactiontolerance double precision, ttcontroltolerance double precision, jbid integer) RETURNS void LANGUAGE sql AS
$$ SELECT sp_templatetartolsinsert(coid, coname, cogrname, atttype, tttarget, ttactiontolerance, ttcontroltolerance, jbid) $$;

CREATE OR REPLACE FUNCTION sp_tartolsselect(coname text, cogrname text, atttype integer, jbid integer) RETURNS TABLE ("ttTarget" double precision,
    "ttActionTolerance" double precision, "ttControlTolerance" double precision) LANGUAGE sql AS
$$ SELECT * FROM sp_templatetartolsselect(coname, cogrname, atttype, jbid) $$;

CREATE OR REPLACE FUNCTION sp_tartolsremove(coname text, cogrname text, jbid integer) RETURNS void LANGUAGE sql AS
$$ SELECT sp_templatetartolsremove(coname, cogrname, jbid) $$;

-- Notes (a job's, or the template notes when the job is NULL), once per text and type.
CREATE TABLE IF NOT EXISTS tblnotes (ntid serial PRIMARY KEY, nttype integer NOT NULL, nttext text NOT NULL, jbid integer);

CREATE OR REPLACE FUNCTION sp_notesinsert(jbid integer, nttype integer, nttext text) RETURNS integer LANGUAGE plpgsql AS $$
DECLARE
    id integer;
BEGIN
    SELECT n.ntid INTO id FROM tblnotes n WHERE n.jbid IS NOT DISTINCT FROM sp_notesinsert.jbid
        AND n.nttype = sp_notesinsert.nttype AND n.nttext = sp_notesinsert.nttext;
    IF id IS NULL THEN
        INSERT INTO tblnotes (nttype, nttext, jbid) VALUES (nttype, nttext, jbid) RETURNING ntid INTO id;
    END IF;
    RETURN id;
END $$;

-- A type's notes, or the one with the text given.
CREATE OR REPLACE FUNCTION sp_notesselect(jbid integer, nttype integer, nttext text) RETURNS TABLE ("ntID" integer, "ntText" text) LANGUAGE sql AS
$$ SELECT n.ntid, n.nttext FROM tblnotes n WHERE n.jbid IS NOT DISTINCT FROM sp_notesselect.jbid AND n.nttype = sp_notesselect.nttype
     AND (sp_notesselect.nttext IS NULL OR n.nttext = sp_notesselect.nttext) ORDER BY n.ntid $$;

CREATE OR REPLACE FUNCTION sp_notesdelete(jbid integer, ntid integer) RETURNS void LANGUAGE sql AS
$$ DELETE FROM tblnotes n WHERE n.jbid IS NOT DISTINCT FROM sp_notesdelete.jbid AND n.ntid = sp_notesdelete.ntid $$;

-- Presses (a job's, or the template presses when the job is NULL), each kept whole in psData.
CREATE TABLE IF NOT EXISTS tblpresses (psid serial PRIMARY KEY, psname text NOT NULL, psdata text NOT NULL, jbid integer);

CREATE OR REPLACE FUNCTION sp_pressesinsert(jbid integer, psname text, psdata text) RETURNS integer LANGUAGE plpgsql AS $$
DECLARE
    id integer;
BEGIN
    DELETE FROM tblpresses p WHERE p.jbid IS NOT DISTINCT FROM sp_pressesinsert.jbid AND p.psname = sp_pressesinsert.psname;
    INSERT INTO tblpresses (psname, psdata, jbid) VALUES (psname, psdata, jbid) RETURNING psid INTO id;
    RETURN id;
END $$;

CREATE OR REPLACE FUNCTION sp_pressesselect(jbid integer, psname text) RETURNS TABLE ("psData" text) LANGUAGE sql AS
$$ SELECT p.psdata FROM tblpresses p WHERE p.jbid IS NOT DISTINCT FROM sp_pressesselect.jbid AND p.psname = sp_pressesselect.psname $$;

CREATE OR REPLACE FUNCTION sp_pressesselectall(jbid integer) RETURNS TABLE ("psName" text) LANGUAGE sql AS
$$ SELECT p.psname FROM tblpresses p WHERE p.jbid IS NOT DISTINCT FROM sp_pressesselectall.jbid ORDER BY p.psname $$;

CREATE OR REPLACE FUNCTION sp_pressesrename(jbid integer, psname text, psnewname text, psdata text) RETURNS integer LANGUAGE sql AS
$$ WITH r AS (UPDATE tblpresses p SET psname = sp_pressesrename.psnewname, psdata = sp_pressesrename.psdata
       WHERE p.jbid IS NOT DISTINCT FROM sp_pressesrename.jbid AND p.psname = sp_pressesrename.psname RETURNING 1)
   SELECT count(*)::integer FROM r $$;

CREATE OR REPLACE FUNCTION sp_pressesdelete(jbid integer, psname text) RETURNS void LANGUAGE sql AS
$$ DELETE FROM tblpresses p WHERE p.jbid IS NOT DISTINCT FROM sp_pressesdelete.jbid AND p.psname = sp_pressesdelete.psname $$;

-- A template press is linked while jobs keep a press of its name: their number.
CREATE OR REPLACE FUNCTION sp_presseslinked(jbid integer, psname text) RETURNS integer LANGUAGE sql AS
$$ SELECT count(*)::integer FROM tblpresses p WHERE p.jbid IS NOT NULL AND p.psname = sp_presseslinked.psname $$;

-- Projects (templates, jbid NULL): the project row, a sheet side row for the front and one for the back
-- (paper, colour bars by name, gripper side, wide tolerance factor), the ink wells of each side and the notes.
CREATE TABLE IF NOT EXISTS tblsheetsides (ssid serial PRIMARY KEY, ssisgripper boolean, sscbalignment integer,
    sswidetolfactor double precision, cbnametop text, cbnamebottom text, cogrpapername text, copapername text,
    sscbidtop integer, sscbidbottom integer, sscopaperid integer, jbid integer, pssisfront boolean);
CREATE TABLE IF NOT EXISTS tblinkwells (iwssid integer NOT NULL REFERENCES tblsheetsides ON DELETE CASCADE, iwnumber integer,
    iwison boolean, coname text, cogrname text, iwisselectedformakeok boolean, iwcoid integer);
CREATE TABLE IF NOT EXISTS tblprojects (pjid serial PRIMARY KEY, pjname text NOT NULL, prname text, jbid integer,
    pjuseminuspaper boolean, pjtrackinginfo text, pjdensitystatus integer, pjillumobs integer, pjrestateallsheetonok boolean,
    pjdefaultdeltaecalc integer, pjusedensityonlyduringmakeready boolean, pjassumepaperbeforefirstpatch boolean,
    pjssidfront integer REFERENCES tblsheetsides ON DELETE SET NULL, pjssidback integer REFERENCES tblsheetsides ON DELETE SET NULL,
    pjjbtgid integer, pjldeltaecmc double precision, pjcdeltaecmc double precision, pjkldeltaecie94 double precision,
    pjkcdeltaecie94 double precision, pjkldeltaecie2000 double precision, pjkcdeltaecie2000 double precision,
    pjcompensationfactorfordotgain double precision, pjverbalcolortype integer, pjsheetlength double precision,
    pjpaperalignmentoffset double precision, pjpaperalignmentonpress integer, pjprofilingtargetid integer, pjprid integer);
CREATE TABLE IF NOT EXISTS tblprojectnotes (pnpjid integer NOT NULL REFERENCES tblprojects ON DELETE CASCADE, nottext text, nottype integer);
CREATE TABLE IF NOT EXISTS tblprofilingenvironments (pjid integer NOT NULL REFERENCES tblprojects ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS tblprofilingoptions (pjid integer NOT NULL REFERENCES tblprojects ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS tblprofilingtargets (ptid serial PRIMARY KEY);

CREATE OR REPLACE FUNCTION sp_templatesheetsidesinsert(ssisgripper boolean, sscbalignment integer, sswidetolfactor double precision,
    cbnametop text, cbnamebottom text, cogrpapername text, copapername text) RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblsheetsides (ssisgripper, sscbalignment, sswidetolfactor, cbnametop, cbnamebottom, cogrpapername, copapername)
   VALUES (ssisgripper, sscbalignment, sswidetolfactor, cbnametop, cbnamebottom, cogrpapername, copapername) RETURNING ssid $$;

CREATE OR REPLACE FUNCTION sp_templateinkwellsinsert(iwssid integer, iwnumber integer, iwison boolean, coname text, cogrname text)
    RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblinkwells (iwssid, iwnumber, iwison, coname, cogrname) VALUES (iwssid, iwnumber, iwison, coname, cogrname) $$;

-- Dropped first: a database made before the alignment offset became a double holds them with an integer offset.
DROP FUNCTION IF EXISTS sp_templateprojectsinsert, sp_projectsinsert;

CREATE OR REPLACE FUNCTION sp_templateprojectsinsert(pjname text, pjuseminuspaper boolean, pjtrackinginfo text, pjdensitystatus integer,
    pjillumobs integer, pjrestateallsheetonok boolean, pjdefaultdeltaecalc integer, pjusedensityonlyduringmakeready boolean,
    pjassumepaperbeforefirstpatch boolean, pjssidfront integer, pjssidback integer, pjjbtgid integer, pjldeltaecmc double precision,
    pjcdeltaecmc double precision, pjkldeltaecie94 double precision, pjkcdeltaecie94 double precision, pjkldeltaecie2000 double precision,
    pjkcdeltaecie2000 double precision, pjcompensationfactorfordotgain double precision, pjverbalcolortype integer,
    pjsheetlength double precision, pjpaperalignmentoffset double precision, pjpaperalignmentonpress integer, prname text,
    pjprofilingtargetid integer) RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblprojects (pjname, prname, pjuseminuspaper, pjtrackinginfo, pjdensitystatus, pjillumobs, pjrestateallsheetonok,
       pjdefaultdeltaecalc, pjusedensityonlyduringmakeready, pjassumepaperbeforefirstpatch, pjssidfront, pjssidback, pjjbtgid,
       pjldeltaecmc, pjcdeltaecmc, pjkldeltaecie94, pjkcdeltaecie94, pjkldeltaecie2000, pjkcdeltaecie2000,
       pjcompensationfactorfordotgain, pjverbalcolortype, pjsheetlength, pjpaperalignmentoffset, pjpaperalignmentonpress,
       pjprofilingtargetid)
   VALUES (pjname, prname, pjuseminuspaper, pjtrackinginfo, pjdensitystatus, pjillumobs, pjrestateallsheetonok,
       pjdefaultdeltaecalc, pjusedensityonlyduringmakeready, pjassumepaperbeforefirstpatch, pjssidfront, pjssidback, pjjbtgid,
       pjldeltaecmc, pjcdeltaecmc, pjkldeltaecie94, pjkcdeltaecie94, pjkldeltaecie2000, pjkcdeltaecie2000,
       pjcompensationfactorfordotgain, pjverbalcolortype, pjsheetlength, pjpaperalignmentoffset, pjpaperalignmentonpress,
       pjprofilingtargetid) RETURNING pjid $$;

-- Five result sets: front inks, back inks, front side, back side, the project row.
CREATE OR REPLACE FUNCTION sp_templateprojectsselect(pjname text) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    p tblprojects;
    frontinks refcursor;
    backinks refcursor;
    frontside refcursor;
    backside refcursor;
    project refcursor;
BEGIN
    SELECT * INTO p FROM tblprojects t WHERE t.pjname = sp_templateprojectsselect.pjname AND t.jbid IS NULL;
    OPEN frontinks FOR SELECT i.coname AS "coName", i.cogrname AS "cogrName", i.iwnumber AS "iwNumber" FROM tblinkwells i
        WHERE i.iwssid = p.pjssidfront ORDER BY i.iwnumber;
    RETURN NEXT frontinks;
    OPEN backinks FOR SELECT i.coname AS "coName", i.cogrname AS "cogrName", i.iwnumber AS "iwNumber" FROM tblinkwells i
        WHERE i.iwssid = p.pjssidback ORDER BY i.iwnumber;
    RETURN NEXT backinks;
    OPEN frontside FOR SELECT s.cogrpapername AS "cogrName", s.copapername AS "coName", s.cbnametop AS "cbNameTop",
        s.cbnamebottom AS "cbNameBottom", s.ssisgripper AS "ssIsGripper", s.sswidetolfactor AS "ssWideTolFactor",
        s.sscbalignment AS "ssCBAlignment", s.ssid AS "ssID"
        FROM tblsheetsides s WHERE s.ssid = p.pjssidfront;
    RETURN NEXT frontside;
    OPEN backside FOR SELECT s.cogrpapername AS "cogrName", s.copapername AS "coName", s.cbnametop AS "cbNameTop",
        s.cbnamebottom AS "cbNameBottom", s.ssisgripper AS "ssIsGripper", s.sswidetolfactor AS "ssWideTolFactor",
        s.sscbalignment AS "ssCBAlignment", s.ssid AS "ssID"
        FROM tblsheetsides s WHERE s.ssid = p.pjssidback;
    RETURN NEXT backside;
    OPEN project FOR SELECT t.prname AS "prName", t.pjuseminuspaper AS "pjUseMinusPaper", t.pjdensitystatus AS "pjDensityStatus",
        t.pjillumobs AS "pjIllumObs", t.pjrestateallsheetonok AS "pjReStateAllSheetOnOK",
        t.pjusedensityonlyduringmakeready AS "pjUseDensityOnlyDuringMakeReady", t.pjassumepaperbeforefirstpatch AS "pjAssumePaperBeforeFirstPatch",
        t.pjdefaultdeltaecalc AS "pjDefaultDeltaECalc", t.pjldeltaecmc AS "pjLDeltaECMC", t.pjcdeltaecmc AS "pjCDeltaECMC",
        t.pjkldeltaecie94 AS "pjKLDeltaECIE94", t.pjkcdeltaecie94 AS "pjKCDeltaECIE94", t.pjkldeltaecie2000 AS "pjKLDeltaECIE2000",
        t.pjkcdeltaecie2000 AS "pjKCDeltaECIE2000", t.pjcompensationfactorfordotgain AS "pjCompensationFactorForDotGain",
        t.pjprofilingtargetid AS "pjProfilingTargetID", t.pjverbalcolortype AS "pjVerbalColorType", t.pjsheetlength AS "pjSheetLength",
        t.pjpaperalignmentoffset AS "pjPaperAlignmentOffset", t.pjpaperalignmentonpress AS "pjPaperAlignmentOnPress", t.pjid AS "pjID"
        FROM tblprojects t WHERE t.pjid = p.pjid;
    RETURN NEXT project;
END $$;

CREATE OR REPLACE FUNCTION sp_listtemplateprojects() RETURNS TABLE ("pjName" text) LANGUAGE sql AS
$$ SELECT t.pjname FROM tblprojects t WHERE t.jbid IS NULL ORDER BY t.pjname $$;

CREATE OR REPLACE FUNCTION sp_templateprojectsrename(pjname text, pjnewname text) RETURNS integer LANGUAGE sql AS
$$ WITH r AS (UPDATE tblprojects t SET pjname = sp_templateprojectsrename.pjnewname
       WHERE t.pjname = sp_templateprojectsrename.pjname AND t.jbid IS NULL RETURNING 1)
   SELECT count(*)::integer FROM r $$;

-- The project with its sheet sides (and so its ink wells), notes and profiling rows.
CREATE OR REPLACE FUNCTION sp_templateprojectsdelete(pjname text) RETURNS void LANGUAGE sql AS
$$ WITH p AS (DELETE FROM tblprojects t WHERE t.pjname = sp_templateprojectsdelete.pjname AND t.jbid IS NULL
       RETURNING t.pjssidfront, t.pjssidback)
   DELETE FROM tblsheetsides s USING p WHERE s.ssid IN (p.pjssidfront, p.pjssidback) $$;

CREATE OR REPLACE FUNCTION sp_templateprojectnotesdelete(pnpjid integer) RETURNS void LANGUAGE sql AS
$$ DELETE FROM tblprojectnotes n WHERE n.pnpjid = sp_templateprojectnotesdelete.pnpjid $$;

CREATE OR REPLACE FUNCTION sp_templateprojectnotesinsert(nottext text, nottype integer, pnpjid integer) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblprojectnotes VALUES (pnpjid, nottext, nottype) $$;

CREATE OR REPLACE FUNCTION sp_templateprojectnotesselect(pnpjid integer) RETURNS TABLE ("notText" text) LANGUAGE sql AS
$$ SELECT n.nottext FROM tblprojectnotes n WHERE n.pnpjid = sp_templateprojectnotesselect.pnpjid $$;

CREATE OR REPLACE FUNCTION sp_templateprofilingenvironmentsinsert(pjid integer) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblprofilingenvironments VALUES (pjid) $$;

CREATE OR REPLACE FUNCTION sp_templateprofilingenvironmentsselect(pjid integer) RETURNS TABLE ("pjID" integer) LANGUAGE sql AS
$$ SELECT e.pjid FROM tblprofilingenvironments e WHERE e.pjid = sp_templateprofilingenvironmentsselect.pjid $$;

CREATE OR REPLACE FUNCTION sp_templateprofilingoptionsinsert(pjid integer) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblprofilingoptions VALUES (pjid) $$;

CREATE OR REPLACE FUNCTION sp_templateprofilingoptionsselect(pjid integer) RETURNS TABLE ("pjID" integer) LANGUAGE sql AS
$$ SELECT o.pjid FROM tblprofilingoptions o WHERE o.pjid = sp_templateprofilingoptionsselect.pjid $$;

CREATE OR REPLACE FUNCTION sp_templateprofilingtargetsselect(ptid integer) RETURNS TABLE ("ptID" integer) LANGUAGE sql AS
$$ SELECT t.ptid FROM tblprofilingtargets t WHERE t.ptid = sp_templateprofilingtargetsselect.ptid $$;

-- A job's project (jbid), stored when the job is created: its sheet sides name the job's colour bars and paper by id.
CREATE OR REPLACE FUNCTION sp_sheetsidesinsert(sscbidtop integer, sscbidbottom integer, sscopaperid integer, jbid integer,
    pssisfront boolean, ssisgripper boolean, sscbalignment integer, sswidetolfactor double precision) RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblsheetsides (sscbidtop, sscbidbottom, sscopaperid, jbid, pssisfront, ssisgripper, sscbalignment, sswidetolfactor)
   VALUES (sscbidtop, sscbidbottom, sscopaperid, jbid, pssisfront, ssisgripper, sscbalignment, sswidetolfactor) RETURNING ssid $$;

CREATE OR REPLACE FUNCTION sp_inkwellsinsert(iwssid integer, iwnumber integer, iwison boolean, iwisselectedformakeok boolean,
    iwcoid integer) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblinkwells (iwssid, iwnumber, iwison, iwisselectedformakeok, iwcoid) VALUES (iwssid, iwnumber, iwison,
       iwisselectedformakeok, iwcoid) $$;

CREATE OR REPLACE FUNCTION sp_projectsinsert(pjname text, pjuseminuspaper boolean, pjtrackinginfo text, pjdensitystatus integer,
    pjillumobs integer, pjrestateallsheetonok boolean, pjdefaultdeltaecalc integer, pjusedensityonlyduringmakeready boolean,
    pjassumepaperbeforefirstpatch boolean, pjssidfront integer, pjssidback integer, pjjbtgid integer, pjldeltaecmc double precision,
    pjcdeltaecmc double precision, pjkldeltaecie94 double precision, pjkcdeltaecie94 double precision, pjkldeltaecie2000 double precision,
    pjkcdeltaecie2000 double precision, pjcompensationfactorfordotgain double precision, pjverbalcolortype integer,
    pjsheetlength double precision, pjpaperalignmentoffset double precision, pjpaperalignmentonpress integer, jbid integer, pjprid integer, pjprofilingtargetid integer)
    RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblprojects (pjname, pjuseminuspaper, pjtrackinginfo, pjdensitystatus, pjillumobs, pjrestateallsheetonok, pjdefaultdeltaecalc, pjusedensityonlyduringmakeready, pjassumepaperbeforefirstpatch, pjssidfront, pjssidback, pjjbtgid, pjldeltaecmc, pjcdeltaecmc, pjkldeltaecie94, pjkcdeltaecie94, pjkldeltaecie2000, pjkcdeltaecie2000, pjcompensationfactorfordotgain, pjverbalcolortype, pjsheetlength, pjpaperalignmentoffset, pjpaperalignmentonpress, jbid, pjprid, pjprofilingtargetid)
   VALUES (pjname, pjuseminuspaper, pjtrackinginfo, pjdensitystatus, pjillumobs, pjrestateallsheetonok, pjdefaultdeltaecalc, pjusedensityonlyduringmakeready, pjassumepaperbeforefirstpatch, pjssidfront, pjssidback, pjjbtgid, pjldeltaecmc, pjcdeltaecmc, pjkldeltaecie94, pjkcdeltaecie94, pjkldeltaecie2000, pjkcdeltaecie2000, pjcompensationfactorfordotgain, pjverbalcolortype, pjsheetlength, pjpaperalignmentoffset, pjpaperalignmentonpress, jbid, pjprid, pjprofilingtargetid) RETURNING pjid $$;

CREATE OR REPLACE FUNCTION sp_profilingenvironmentsinsert(pjid integer) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblprofilingenvironments VALUES (pjid) $$;

CREATE OR REPLACE FUNCTION sp_profilingoptionsinsert(pjid integer) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tblprofilingoptions VALUES (pjid) $$;

CREATE OR REPLACE FUNCTION sp_profilingtargetsinsert() RETURNS integer LANGUAGE sql AS
$$ INSERT INTO tblprofilingtargets DEFAULT VALUES RETURNING ptid $$;

CREATE OR REPLACE FUNCTION sp_profilingtargetsselect(ptid integer) RETURNS TABLE ("ptID" integer) LANGUAGE sql AS
$$ SELECT t.ptid FROM tblprofilingtargets t WHERE t.ptid = sp_profilingtargetsselect.ptid $$;

-- A job's colour bar on a tier and side, through the job's sheet side: the bar, then its patches.
CREATE OR REPLACE FUNCTION sp_colorbarsselect(jbid integer, istop boolean, isfront boolean) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    id integer;
    bar refcursor;
    patches refcursor;
BEGIN
    SELECT CASE WHEN istop THEN s.sscbidtop ELSE s.sscbidbottom END INTO id FROM tblsheetsides s
        WHERE s.jbid = sp_colorbarsselect.jbid AND s.pssisfront = sp_colorbarsselect.isfront;
    OPEN bar FOR SELECT b.cbname AS "cbName", b.cbtype AS "cbType", b.cbcomments AS "cbComments", b.cbheight AS "cbHeight",
        b.cbpatchwidth AS "cbPatchWidth" FROM tblcolorbars b WHERE b.cbid = id;
    RETURN NEXT bar;
    OPEN patches FOR SELECT p.panumber AS "paNumber", p.patype AS "paType", p.painkwell1 AS "paInkWell1", p.painkwell2 AS "paInkWell2",
        p.painkwell3 AS "paInkWell3", p.patint1 AS "paTint1", p.patint2 AS "paTint2", p.patint3 AS "paTint3", p.pawidth AS "paWidth",
        p.paheight AS "paHeight", p.paenabled AS "paEnabled" FROM tblpatches p WHERE p.cbid = id ORDER BY p.panumber;
    RETURN NEXT patches;
END $$;
