INSERT INTO tiny.city VALUES (1, 'Lisbon'), (2, 'Oslo'), (3, 'Quito');
