-- For tests/SheetDatabaseTests.cs: a job with a front side whose colour Cyan (Process) has a density target, as the
-- job upload would store it, and a look at the stored sheets of a side. plpgsql, so that this file may
-- load before db/sheets.sql.
CREATE OR REPLACE FUNCTION sp_testsheetjobinsert(jbname text, tttarget double precision, ttactiontolerance double precision,
    ttcontroltolerance double precision) RETURNS TABLE ("jbID" integer, "ssID" integer) LANGUAGE plpgsql AS $$
DECLARE
    jb integer;
    gr integer;
    co integer;
BEGIN
    INSERT INTO tbljobs (jbname) VALUES (sp_testsheetjobinsert.jbname) RETURNING jbid INTO jb;
    INSERT INTO tblcolorgroups (cogrname, jbid) VALUES ('Process', jb) RETURNING cogrid INTO gr;
    INSERT INTO tblcolors (cogrid, coname, cottype) VALUES (gr, 'Cyan', 0) RETURNING coid INTO co;
    INSERT INTO tbltartols VALUES (co, 0, sp_testsheetjobinsert.tttarget, sp_testsheetjobinsert.ttactiontolerance,
        sp_testsheetjobinsert.ttcontroltolerance);
    RETURN QUERY INSERT INTO tblsheetsides (jbid, pssisfront) VALUES (jb, true) RETURNING jb, ssid;
END $$;

-- One row per stored zone of the side's sheets: the sheet's number, state and memo, whether it is the side's OK
-- sheet, the zone's patch numbers, how many of them have reflectances, and its zone average densities.
CREATE OR REPLACE FUNCTION sp_testsheetsselect(ssid integer) RETURNS TABLE (sheet text) LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY SELECT concat_ws(' ', s.snnumber, s.shstate, s.shmemo, CASE WHEN d.ssoksheetid = s.shid THEN 'OK' END,
            CASE WHEN d.ssisinmakereadymode THEN 'make-ready' END, 'zone', z.zonumber, 'patches',
            (SELECT string_agg(p.mpchnumber::text, ',' ORDER BY p.mpchnumber) FROM tblmeasuredpatches p WHERE p.mpchzoid = z.zoid),
            'refls', (SELECT count(*) FROM tblmeasuredpatches p JOIN tblcolordata c ON c.codid = p.mpchcodid
                WHERE p.mpchzoid = z.zoid AND c.codrefls IS NOT NULL),
            'density', (SELECT string_agg(a.coname || '=' || a.zadensity::float8, ',' ORDER BY a.coname) FROM tblzoneaverages a WHERE a.zazoid = z.zoid))
        FROM tblsheets s JOIN tblsheetsides d ON d.ssid = s.ssid JOIN tblzones z ON z.zoshid = s.shid
        WHERE s.ssid = sp_testsheetsselect.ssid ORDER BY s.snnumber, z.zonumber;
END $$;
