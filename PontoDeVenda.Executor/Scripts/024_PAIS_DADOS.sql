-- Countries by their official (BACEN) codes: Brasil and the countries most often seen on foreign
-- consumers' addresses.
INSERT INTO PAIS (CODIGO, NOME) VALUES
    (1058, 'Brasil'),
    (230, 'Alemanha'),
    (639, 'Argentina'),
    (973, 'Bolívia'),
    (1589, 'Chile'),
    (1600, 'China'),
    (1694, 'Colômbia'),
    (2453, 'Espanha'),
    (2496, 'Estados Unidos'),
    (2755, 'França'),
    (3867, 'Itália'),
    (3999, 'Japão'),
    (5860, 'Paraguai'),
    (5894, 'Peru'),
    (6076, 'Portugal'),
    (8451, 'Uruguai');
