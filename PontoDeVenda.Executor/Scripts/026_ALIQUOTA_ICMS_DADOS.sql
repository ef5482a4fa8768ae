-- Internal (modal) ICMS rate of each state, in percent, by IBGE state code. Products with their
-- own rate use that one instead.
INSERT INTO ALIQUOTA_ICMS (ESTADO, ALIQUOTA) VALUES
    (11, 19.5), (12, 19.0), (13, 20.0), (14, 20.0), (15, 19.0), (16, 18.0), (17, 20.0),
    (21, 22.0), (22, 21.0), (23, 20.0), (24, 18.0), (25, 20.0), (26, 20.5), (27, 19.0),
    (28, 19.0), (29, 20.5), (31, 18.0), (32, 17.0), (33, 20.0), (35, 18.0), (41, 19.5),
    (42, 17.0), (43, 17.0), (50, 17.0), (51, 17.0), (52, 19.0), (53, 20.0);
