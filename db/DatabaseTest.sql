-- For tests/DatabaseTests.cs: a table and procedures in the forms that DBDataSourceHelper calls them (a name list,
-- a reader over two result sets, commands in and out of a transaction, a return value, reflectance parameters).
CREATE TABLE IF NOT EXISTS tbltestnames (tnname text NOT NULL, tnvalue integer, tnrefls numeric[]);

CREATE OR REPLACE FUNCTION sp_testnamesselectall() RETURNS TABLE ("tnName" text) LANGUAGE sql AS
$$ SELECT t.tnname FROM tbltestnames t ORDER BY t.tnname $$;

CREATE OR REPLACE FUNCTION sp_testnameinsert(tnname text, tnvalue integer) RETURNS void LANGUAGE sql AS
$$ INSERT INTO tbltestnames (tnname, tnvalue) VALUES (sp_testnameinsert.tnname, sp_testnameinsert.tnvalue) $$;

CREATE OR REPLACE FUNCTION sp_testnamecount(tnname text) RETURNS integer LANGUAGE sql AS
$$ SELECT count(*)::integer FROM tbltestnames t WHERE t.tnname = sp_testnamecount.tnname $$;

CREATE OR REPLACE FUNCTION sp_testreflsupdate(tnname text, codrefls400 numeric, codrefls410 numeric, codrefls420 numeric, codrefls430 numeric, codrefls440 numeric, codrefls450 numeric, codrefls460 numeric, codrefls470 numeric, codrefls480 numeric, codrefls490 numeric, codrefls500 numeric, codrefls510 numeric, codrefls520 numeric, codrefls530 numeric, codrefls540 numeric, codrefls550 numeric, codrefls560 numeric, codrefls570 numeric, codrefls580 numeric, codrefls590 numeric, codrefls600 numeric, codrefls610 numeric, codrefls620 numeric, codrefls630 numeric, codrefls640 numeric, codrefls650 numeric, codrefls660 numeric, codrefls670 numeric, codrefls680 numeric, codrefls690 numeric, codrefls700 numeric) RETURNS void LANGUAGE sql AS
$$ UPDATE tbltestnames t SET tnrefls = ARRAY[codrefls400, codrefls410, codrefls420, codrefls430, codrefls440, codrefls450, codrefls460, codrefls470, codrefls480, codrefls490, codrefls500, codrefls510, codrefls520, codrefls530, codrefls540, codrefls550, codrefls560, codrefls570, codrefls580, codrefls590, codrefls600, codrefls610, codrefls620, codrefls630, codrefls640, codrefls650, codrefls660, codrefls670, codrefls680, codrefls690, codrefls700]
   WHERE t.tnname = sp_testreflsupdate.tnname $$;

CREATE OR REPLACE FUNCTION sp_testnameselect(tnname text) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE
    names refcursor;
    refls refcursor;
BEGIN
    OPEN names FOR SELECT t.tnname AS "tnName", t.tnvalue AS "tnValue" FROM tbltestnames t WHERE t.tnname = sp_testnameselect.tnname;
    RETURN NEXT names;
    OPEN refls FOR SELECT (390 + 10 * r.i)::integer AS "wavelength", r.v::double precision AS "refl"
        FROM tbltestnames t, unnest(t.tnrefls) WITH ORDINALITY AS r(v, i) WHERE t.tnname = sp_testnameselect.tnname ORDER BY r.i;
    RETURN NEXT refls;
END $$;
